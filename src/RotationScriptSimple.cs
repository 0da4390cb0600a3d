using UnityEngine;

public class RotationScriptSimple : MonoBehaviour {
	public float rotationSpeed = 1.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns by this many degrees each frame, so spin speed follows frame rate.
		gameObject.transform.Rotate(0,rotationSpeed,0);
	}
}
