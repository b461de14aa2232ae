using UnityEngine;

public class ControlInput : MonoBehaviour {

	// Which of the five strings the gaze holds.
	public bool[] strings = new bool[5];

	public void OnStringChange(int stringIndex, bool held) {
		strings[stringIndex] = held;
	}
}
