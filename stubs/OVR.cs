// Stand-in for the headset SDK, which is not here: it keeps what the game sets.
using UnityEngine;

public class OVRCameraController : MonoBehaviour {
	public float VerticalFOV;

	public void SetVerticalFOV(float verticalFOV) {
		VerticalFOV = verticalFOV;
	}
}

public class OVRDevice {
	// No device to reset: it says so, so that R is seen to act.
	public static void ResetOrientation(int sensor) {
		System.Console.WriteLine("Orientation of sensor " + sensor + " reset");
	}
}
