/*
 * Drives the scene that Program.Load builds through Program.Frame, one key string per frame, and
 * checks the notes, their scale, the backdrop material, the help texts, the view and which string
 * the gaze holds. The scene, clock, input and preferences file are all static, so each test starts
 * from Load, which deletes the saved preferences before building the scene.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {

	static GameObject Player { get { return GameObject.FindWithTag("Player"); } }

	/// <summary>
	/// File.Delete does not throw when the file is absent, so a first run works too.
	/// </summary>
	static void Load() {
		File.Delete("PlayerPrefs.txt");
		Program.Load();
	}

	static void Run(string keys, int frames) {
		for (int i = 0; i < frames; i++) {
			Program.Frame(keys);
		}
	}

	static GameObject[] Notes() {
		return GameObject.scene.Where(g => g.GetComponent<NoteScript>() != null).ToArray();
	}

	static string Help(int i) {
		return GameObject.Find("GUI Help " + i).GetComponent<TextMesh>().text;
	}

	/// <summary>
	/// One empty frame runs before the flags are read, so after a fresh Load, Start has been sent
	/// and the flags come from that frame.
	/// </summary>
	static void AssertGaze(string held) {
		Run("", 1);
		Assert.Equal(held, string.Concat(Player.GetComponent<ControlInput>().strings.Select(h => h ? 1 : 0)));
	}

	[Fact]
	public void SongPlaysAndNotesSpawnOnTheBeat() {
		Load();
		// Eleven 0.1 s frames leave Time.time at 1.1; the twelfth brings it to 1.2.
		Run("", 11);
		Assert.Single(Notes());
		Run("", 1);
		Assert.Equal(2, Notes().Length);
		Assert.All(Notes(), n => Assert.Equal(1.3f, n.transform.localScale.x, 3));
		Run("", 18);
		// Thirty frames in all put Time.time at 3.0, and the stub's playhead counts from Play, so
		// 2.9 means the song started at 0.1, on the first frame.
		Assert.Equal(2.9f, GameObject.Find("Game Manager").GetComponent<AudioSource>().time, 3);
	}

	[Fact]
	public void BumpedNoteShrinksAndSnapsBack() {
		Load();
		foreach (float scale in new[] { 1.3f, 1.1f, 0.9f, 1f, 1f }) {
			Run("", 1);
			Assert.Equal(scale, Notes()[0].transform.localScale.x, 3);
		}
	}

	[Fact]
	public void NoteFliesAtThePlayer() {
		Load();
		Run("", 5);
		GameObject note = Notes()[0];
		Assert.Contains(note.GetComponent<Renderer>().material, note.GetComponent<NoteScript>().noteMats);
		Assert.Equal(-1f, note.transform.forward.z, 3);
		// The manager stands at z 20, so this is 5 m nearer the player.
		Assert.Equal(15f, note.transform.position.z, 3);
	}

	[Fact]
	public void MaterialCyclesAndWraps() {
		Load();
		Renderer renderer = GameObject.Find("Backdrop").GetComponent<Renderer>();
		foreach (string frame in new[] { "1", "1", "1", "2", "2", "2", "0" }) {
			Run("", 1);
			Assert.Equal("Backdrop " + frame, renderer.material.name);
		}
	}

	[Fact]
	public void ViewKeysTuneTheViewAndSayIt() {
		Load();
		Run("w", 5);
		Assert.Equal("W/S = Adjust Height (2.1)", Help(0));
		Run("s", 30);
		Assert.InRange(Player.transform.position.y, -0.1f, 0f);
		Run("z", 3);
		Run("x", 1);
		Assert.Equal("Z/X = Adjust Depth (-1.3)", Help(4));
		Run("a", 5);
		Run("d", 2);
		Assert.Equal("A/D = Adjust Fov (113)", Help(1));
		Run("q", 4);
		Run("e", 2);
		Assert.Equal("Q/E = Adjust Note Trigger Offset (-0.07)", Help(2));
	}

	[Fact]
	public void SavedViewReturnsAndDefaultsAreNotSaved() {
		Load();
		Run("x", 2);
		Run("a", 5);
		Run("q", 10);
		Run("v", 1);
		Run("", 1);
		// Reloads without deleting the file, so the view saved with V is expected back.
		Program.Load();
		AssertGaze("01000");
		Assert.Equal(-1.7f, Player.transform.position.z, 3);
		Assert.Equal(115f, Player.GetComponent<OVRCameraController>().VerticalFOV, 3);
		Run("b", 1);
		AssertGaze("00100");
		Assert.Equal(new Vector3(0, 1.6f, -1.5f), Player.transform.position);
		Assert.Equal(110f, Player.GetComponent<OVRCameraController>().VerticalFOV);
		// A second reload expects the saved view again, so B must not have overwritten it.
		Program.Load();
		AssertGaze("01000");
	}

	[Fact]
	public void GazeHoldsTheStringItMeets() {
		Load();
		AssertGaze("00100");
		Run("e", 10);
		AssertGaze("00010");
		Run("q", 5);
		AssertGaze("00000");
		Run("w", 5);
		Run("q", 5);
		AssertGaze("00000");
	}
}
