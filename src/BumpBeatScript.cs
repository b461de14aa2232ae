/*
 * Enlarges an object to bumpScale on Bump, then shrinks it every frame until it is back at
 * normalScale.
 */
using UnityEngine;

public class BumpBeatScript : MonoBehaviour {

	private bool bumping;
	public Vector3 bumpScale;
	public Vector3 normalScale;
	public Vector3 scaleSpeed;

	void Update() {
	
		if (bumping) {
			// Only the x axis is compared; the step that passes normalScale is snapped back to it
			// exactly.
			if (normalScale.x < transform.localScale.x) {
				transform.localScale -= scaleSpeed * Time.deltaTime;
			} else {
				bumping = false;
				transform.localScale = normalScale;
			}
		}
	}

	public void Bump(){
		bumping = true;
		transform.localScale = bumpScale;
	}

}
