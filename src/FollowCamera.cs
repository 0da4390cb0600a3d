using UnityEngine;

/// <summary>
/// On the main camera. While following, it stays behind and above the target (CameraTarget), so
/// turning the target picks the view; GameController sends EnableFollow and DisableFollow.
/// </summary>
public class FollowCamera : MonoBehaviour {
	public Transform target;
	public float distance = 6.0f;
	public float height = 2.5f;
	private bool following = true;

	void EnableFollow () {
		following = true;
	}

	// The camera is left to its parent, the cockpit point.
	void DisableFollow () {
		following = false;
	}

	void LateUpdate () {
		if (following && target) {
			transform.position = target.position - target.forward * distance + Vector3.up * height;
			transform.rotation = Quaternion.LookRotation (target.position - transform.position);
		}
	}
}
