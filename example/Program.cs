// The start: does the engine's part. Load lays the game's scene out, Frame runs one frame of it,
// and Main plays it from standard input, one line of held keys a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program {

	/// <summary>
	/// Objects already sent Start; Frame adds each one the first time it meets it, and Load empties
	/// it so a reloaded scene starts again.
	/// </summary>
	static HashSet<GameObject> started = new HashSet<GameObject>();

	public static void Load() {
		// Clearing the scene and the clock lets Load run again in one process, as the tests do.
		GameObject.scene.Clear();
		started.Clear();
		Time.time = 0;
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.AddComponent<Camera>();
		player.AddComponent<OVRCameraController>();
		player.AddComponent<ControlInput>();
		OculusControl control = player.AddComponent<OculusControl>();
		foreach (int i in new[] { 0, 1, 2, 4 }) {
			new GameObject("GUI Help " + i).AddComponent<TextMesh>();
		}
		// 5 m ahead, in the camera's 60 degrees, each 0.1 of offset is one string over.
		control.buttonColliders = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			GameObject button = control.buttonColliders[i] = new GameObject("String " + i);
			// Centres run from x -1.5 to 0.9, 0.6 apart, so spheres of radius 0.25 leave 0.1 m
			// gaps between neighbours.
			button.transform.position = new Vector3(i * 0.6f - 1.5f, 1.6f, 3.5f);
			button.AddComponent<SphereCollider>().radius = 0.25f;
		}
		GameObject note = new GameObject("Note");
		// Being out of the scene, it is never sent messages by Frame, and neither Find nor Main's
		// note listing sees it; the manager holds it only through its note field.
		GameObject.scene.Remove(note);
		note.AddComponent<Renderer>();
		note.AddComponent<NoteScript>().noteMats = Materials("Note", 4);
		BumpBeatScript bump = note.AddComponent<BumpBeatScript>();
		bump.normalScale = new Vector3(1, 1, 1);
		bump.bumpScale = new Vector3(1.5f, 1.5f, 1.5f);
		bump.scaleSpeed = new Vector3(2, 2, 2);
		GameObject manager = new GameObject("Game Manager");
		manager.transform.position = new Vector3(0, 1.6f, 20);
		manager.AddComponent<AudioSource>();
		manager.AddComponent<GameManagerScript>().note = note;
		GameObject backdrop = new GameObject("Backdrop");
		backdrop.AddComponent<Renderer>();
		MaterialChanger changer = backdrop.AddComponent<MaterialChanger>();
		changer.frames = Materials("Backdrop", 3);
		changer.numOfFrames = 3;
		changer.changeSpeed = 0.25f;
	}

	static Material[] Materials(string name, int count) {
		return Enumerable.Range(0, count).Select(i => new Material(name + " " + i)).ToArray();
	}

	public static void Frame(string keys) {
		// Frames last a fixed 0.1 s, and the clock moves before any update, so the first frame
		// already sees time 0.1.
		Time.deltaTime = 0.1f;
		Time.time += Time.deltaTime;
		// A KeyCode counts as held when its one-letter name appears in the upper-cased line, so
		// "wa" holds W and A; an empty line holds nothing, which turns the last frame's keys into
		// GetKeyUp releases.
		Input.Feed(Enum.GetValues<KeyCode>().Where(k => keys.ToUpper().Contains(k.ToString())).ToList());
		// Count is read on each pass, so objects added during this frame are started and updated
		// within it; a foreach would throw on the change instead.
		for (int i = 0; i < GameObject.scene.Count; i++) {
			GameObject g = GameObject.scene[i];
			if (started.Add(g)) {
				// Start comes once, then FixedUpdate and Update, object by object in scene order.
				g.SendMessage("Start");
			}
			g.SendMessage("FixedUpdate");
			g.SendMessage("Update");
		}
	}

	public static void Main() {
		Load();
		GameObject player = GameObject.FindWithTag("Player");
		string line;
		while ((line = Console.ReadLine()) != null) {
			Frame(line);
			Console.Write("t {0:F1} pos {1} fov {2:F1} gaze {3} song {4:F2} backdrop {5}", Time.time, player.transform.position,
				player.GetComponent<OVRCameraController>().VerticalFOV, string.Concat(player.GetComponent<ControlInput>().strings.Select(h => h ? 1 : 0)),
				GameObject.Find("Game Manager").GetComponent<AudioSource>().time, GameObject.Find("Backdrop").GetComponent<Renderer>().material.name);
			foreach (GameObject note in GameObject.scene.Where(g => g.GetComponent<NoteScript>() != null)) {
				Console.Write(" | {0} at {1} x{2:F2}", note.GetComponent<Renderer>().material.name, note.transform.position, note.transform.localScale.x);
			}
			Console.WriteLine();
		}
		foreach (int i in new[] { 0, 1, 2, 4 }) {
			Console.WriteLine(GameObject.Find("GUI Help " + i).GetComponent<TextMesh>().text);
		}
	}
}
