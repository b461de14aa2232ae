/*
 * Keeps the attached audio playing and tracks a smoothed song clock. On a fixed interval it spawns
 * a note and bumps every note spawned so far.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManagerScript : MonoBehaviour {

	float spawnTimer;
	float spawnRate = 1.0833334f;
	public GameObject note;
	float lastReportedPlayheadPosition;
	float previousFrameTime;
	float songTime;

	List<GameObject> notes = new List<GameObject>();

	void FixedUpdate(){

		if(!audio.isPlaying){
			previousFrameTime = Time.time;
			lastReportedPlayheadPosition = 0.0f;
			audio.Play();
		}

		// Advances the clock by elapsed game time, then averages it with the playhead whenever the
		// playhead reports a new value, e.g. clock 2.0 and playhead 2.2 give 2.1.
		songTime += Time.time - previousFrameTime;
		previousFrameTime = Time.time;

		if (audio.time != lastReportedPlayheadPosition) {
			songTime = (songTime + audio.time) / 2.0f;
			lastReportedPlayheadPosition = audio.time;
		}

		// Fires once every spawnRate seconds; the note just spawned is bumped too.
		if (spawnTimer < Time.time) {
			spawnTimer = Time.time + spawnRate;
			SpawnNote();
			BumpNotes();
		}
	}

	void SpawnNote(){
		GameObject spawnedNote = Instantiate(note, transform.position, Quaternion.identity) as GameObject;
		notes.Add(spawnedNote);
	}

	void BumpNotes(){
		foreach(GameObject spawnedNote in notes){
			spawnedNote.GetComponent<BumpBeatScript>().Bump();
		}
	}
}
