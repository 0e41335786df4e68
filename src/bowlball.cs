using UnityEngine;

/// <summary>
/// Rolls the ball down the lane (+x) while onebowling says it is bowling; each force flag turns
/// it once, toward -z (right) or +z (left). Reset puts it back where it started, still.
/// </summary>
public class bowlball : MonoBehaviour {

	public static bool isBowling = false;
	public static bool reset = false;
	public static float throwSpeed = 0;
	public static bool forceRight = false;
	public static bool forceLeft = false;

	public float turnForce = 0.02f;

	private Vector3 startPosition;

	void Start () {
		startPosition = transform.position;
	}

	void Update () {
		if (reset) {
			reset = false;
			transform.position = startPosition;
			rigidbody.velocity = Vector3.zero;
			rigidbody.isKinematic = true;
		}

		if (isBowling) {
			Vector3 velocity = rigidbody.velocity;
			velocity.x = throwSpeed;
			if (forceRight) {
				velocity.z -= turnForce;
				forceRight = false;
			}
			if (forceLeft) {
				velocity.z += turnForce;
				forceLeft = false;
			}
			rigidbody.velocity = velocity;
		}
	}
}
