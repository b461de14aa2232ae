/*
 * Gives a note a random material and moves it along the heading toward the Player's position at
 * spawn.
 */
using UnityEngine;

public class NoteScript : MonoBehaviour {

	public Material[] noteMats;
	Vector3 playerPos;
	float speed = 10f;

	void Start () {
		// The integer overload excludes the maximum, so this picks 0 to 3, and noteMats needs four
		// entries.
		int rand = Random.Range(0,4);
		transform.renderer.material = noteMats[rand];
		playerPos = GameObject.FindWithTag("Player").transform.position;
		transform.LookAt(playerPos, Vector3.up);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(transform.forward * speed * Time.deltaTime, Space.World);
	}
}
