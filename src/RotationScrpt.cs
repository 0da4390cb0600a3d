/*
 * Tilts the object by device acceleration, easing x and y each frame toward the starting angles
 * recorded in Start plus a scaled offset.
 */
using UnityEngine;

public class RotationScrpt : MonoBehaviour {
	private Vector3 pos;
	private Vector3 acc;

	void Start ()
	{
		acc = Input.acceleration;
		pos = transform.localEulerAngles;
		Debug.Log(transform.localEulerAngles);
		Application.targetFrameRate = 32;
	}
	
	void Update ()
	{
		// Moves 5% of the way per frame; acceleration.y of -0.4 gives no x offset, and
		// acceleration.x of 0.5 targets base y minus 10.
		transform.localEulerAngles = new Vector3(Mathf.LerpAngle(transform.localEulerAngles.x,
		                                                         (Input.acceleration.y+.4f)*20+pos.x,
		                                                         0.05f),
		                                         Mathf.LerpAngle(transform.localEulerAngles.y,
		                                                         Input.acceleration.x*-20+pos.y,
		                                                         0.05f),
		                                         pos.z);
	}
	
}
