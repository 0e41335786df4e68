using UnityEngine;

/// <summary>
/// A camera position for onebowling's inspector: where the camera stands and its Euler angles.
/// </summary>
[System.Serializable]
public class CamPos {
	public Vector3 position;
	public Vector3 rotation;
}
