/*
 * Cycles the renderer's material through frames, moving one frame forward every changeSpeed
 * seconds.
 */
using UnityEngine;

public class MaterialChanger : MonoBehaviour {

	public Material[] frames;
	public float changeSpeed = 0.1f;
	public int numOfFrames;
	float changeTimer;
	int currentFrame;

	void Start () {
		renderer.material = frames[currentFrame];
	}
	void Update () {
		if(changeTimer < Time.time){
			changeTimer = changeSpeed + Time.time;
			currentFrame++;
			// Wraps past the last frame, e.g. with numOfFrames 4, index 4 becomes 0.
			if(currentFrame > numOfFrames-1){
				currentFrame = 0;
			}
			renderer.material = frames[currentFrame];
		}
	}
}
