using UnityEngine;

public class cls_camera_ctrl : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// This forces width/height to 0.6 every frame (e.g. 600×1000), whatever the screen.
		Camera.main.aspect = 0.6f;
	}
}
