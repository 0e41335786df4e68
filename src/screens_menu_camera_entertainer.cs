using UnityEngine;

/// <summary>
/// Has no behaviour; Update is empty and does nothing each frame.
/// </summary>
public class screens_menu_camera_entertainer : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
	}
}
