/*
 * Lets the player tune the head-mounted view while running and turns a gaze ray into on/off
 * signals for five strings. Start restores the saved position, vertical FOV and trigger offset
 * from PlayerPrefs, using defaults for any missing key. Each frame, Update applies at most one key
 * action and refreshes its help text; V saves the values and B resets them. It then casts a ray
 * from the screen centre, shifted sideways by the offset, and tells ControlInput which string
 * collider the ray hits.
 */
using UnityEngine;

public class OculusControl : MonoBehaviour
{
	public GameObject[] buttonColliders;
	
	protected KeyCode[] StringKeys;
	
	private ControlInput ControlInput;
	/// <summary>
	/// Horizontal shift in viewport units, added to the 0.5 centre of the gaze ray.
	/// </summary>
	private float offSet = -0.05f;
	
	// Controlling FOV and PlayerHeight from within the app

	private string prefName = "RiftHeroine_";
	/// <summary>
	/// Used both as the fallback in Start and as the reset value for B.
	/// </summary>
	private Vector3 defaultPos = new Vector3(0.0f, 1.6f, -1.5f);

	void Start() {
		Screen.showCursor = false;
		ControlInput = GetComponent<ControlInput>();
		
		// Get Preferences
		float x = PlayerPrefs.GetFloat(prefName+"posX", defaultPos.x);
		float y = PlayerPrefs.GetFloat(prefName+"posY", defaultPos.y);
		float z = PlayerPrefs.GetFloat(prefName+"posZ", defaultPos.z);
		GameObject.FindWithTag("Player").transform.position = new Vector3(x, y, z);
		
		GameObject.FindWithTag("Player").GetComponent<OVRCameraController>().SetVerticalFOV(PlayerPrefs.GetFloat(prefName+"fov", 110f));

		offSet = PlayerPrefs.GetFloat(prefName+"offset", -0.05f);
	}
	
	void Update() {
		// Because this is an else-if chain, only the first matching key acts in a frame, so W wins
		// over S. Movement is 1 unit per second.
		if(Input.GetKey(KeyCode.W)) {
			GameObject.FindWithTag("Player").transform.position += Vector3.up * 1f * Time.deltaTime;
			GameObject.Find("GUI Help 0").GetComponent<TextMesh>().text="W/S = Adjust Height ("+GameObject.FindWithTag("Player").transform.position.y+")";
			
		} else if(Input.GetKey(KeyCode.S)) {
			// Lowering stops once y is no longer above zero, though one frame's step can end
			// slightly below zero.
			if(GameObject.FindWithTag("Player").transform.position.y>0) {
				GameObject.FindWithTag("Player").transform.position += Vector3.down * 1f * Time.deltaTime;
				GameObject.Find("GUI Help 0").GetComponent<TextMesh>().text="W/S = Adjust Height ("+GameObject.FindWithTag("Player").transform.position.y+")";
			}
			
		} else if(Input.GetKey(KeyCode.Z)) {
			GameObject.FindWithTag("Player").transform.position += Vector3.forward * 1f * Time.deltaTime;
			GameObject.Find("GUI Help 4").GetComponent<TextMesh>().text="Z/X = Adjust Depth ("+GameObject.FindWithTag("Player").transform.position.z+")";
			
		} else if(Input.GetKey(KeyCode.X)) {
			GameObject.FindWithTag("Player").transform.position += Vector3.back * 1f * Time.deltaTime;
			GameObject.Find("GUI Help 4").GetComponent<TextMesh>().text="Z/X = Adjust Depth ("+GameObject.FindWithTag("Player").transform.position.z+")";
			
		} else if(Input.GetKey(KeyCode.A)) {
			// Changes at 10 per second with no clamp.
			GameObject.FindWithTag("Player").GetComponent<OVRCameraController>().VerticalFOV += 10 * Time.deltaTime;
			GameObject.Find("GUI Help 1").GetComponent<TextMesh>().text="A/D = Adjust Fov ("+GameObject.FindWithTag("Player").GetComponent<OVRCameraController>().VerticalFOV+")";
		} else if(Input.GetKey(KeyCode.D)) {
			GameObject.FindWithTag("Player").GetComponent<OVRCameraController>().VerticalFOV -= 10 * Time.deltaTime;
			GameObject.Find("GUI Help 1").GetComponent<TextMesh>().text="A/D = Adjust Fov ("+GameObject.FindWithTag("Player").GetComponent<OVRCameraController>().VerticalFOV+")";
		
		} else if(Input.GetKey(KeyCode.Q)) {
			// Moves 0.1 per second, so holding Q for 2 seconds takes -0.05 to -0.25.
			offSet -= 0.1f * Time.deltaTime;
			GameObject.Find("GUI Help 2").GetComponent<TextMesh>().text="Q/E = Adjust Note Trigger Offset ("+offSet+")";
		} else if(Input.GetKey(KeyCode.E)) {
			offSet += 0.1f * Time.deltaTime;
			GameObject.Find("GUI Help 2").GetComponent<TextMesh>().text="Q/E = Adjust Note Trigger Offset ("+offSet+")";
		
		} else if(Input.GetKeyUp(KeyCode.R)) {
			// Set tracking origin to HMD and accumulate correct yaw direction
			OVRDevice.ResetOrientation(0);
			
		} else if(Input.GetKeyUp(KeyCode.V)) {
			// Writes under the same keys that Start reads on the next run.
			float x = GameObject.FindWithTag("Player").transform.position.x;
			float y = GameObject.FindWithTag("Player").transform.position.y;
			float z = GameObject.FindWithTag("Player").transform.position.z;
			
			// Store preferences
			PlayerPrefs.SetFloat(prefName+"posX", x);
			PlayerPrefs.SetFloat(prefName+"posY", y);
			PlayerPrefs.SetFloat(prefName+"posZ", z);
			PlayerPrefs.SetFloat(prefName+"fov", GameObject.FindWithTag("Player").GetComponent<OVRCameraController>().VerticalFOV);
			PlayerPrefs.SetFloat(prefName+"offset", offSet);
		} else if(Input.GetKeyUp(KeyCode.B)) {
			// Changes only the live values; saved prefs stay until V is pressed.
			GameObject.FindWithTag("Player").transform.position = defaultPos;
			GameObject.FindWithTag("Player").GetComponent<OVRCameraController>().SetVerticalFOV(110.0f);
			offSet = -0.05f;
		}
		
		// With offSet -0.05, the ray leaves from viewport x 0.45.
		Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f+offSet, 0.5f, 0.0f));
		
        // The same ray is cast again for each index, and buttonColliders must hold at least five
        // entries.
        for (int i = 0; i < 5; i++) {
			bool Hit = false;
			RaycastHit hit;
			
			if (Physics.Raycast(ray, out hit, 1000.0f)) {
				if (hit.transform.name == buttonColliders[i].name) {
					ControlInput.OnStringChange(i, true);
					Hit = true;
				}
			}
			// Every index gets a call each frame, so a string the ray leaves is released.
			if(Hit == false) {
				ControlInput.OnStringChange(i, false);
			}
		}
	}
}
