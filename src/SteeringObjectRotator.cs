/*
 * Copies the negated angle from the rotatingGuiTexture on the object named "Steering" into
 * steeringObject's z rotation each frame, leaving x and y as they are.
 */
using UnityEngine;

public class SteeringObjectRotator : MonoBehaviour {
	private rotatingGuiTexture steeringScript;
	public GameObject steeringObject;

	// Use this for initialization
	void Start ()
	{
		if(GameObject.Find("Steering"))
		{
			steeringScript = GameObject.Find("Steering").GetComponent<rotatingGuiTexture>();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Retries the lookup every frame, so a Steering object that appears after Start is still
		// picked up.
		if(steeringScript == null && GameObject.Find("Steering"))
		{
			steeringScript = GameObject.Find("Steering").GetComponent<rotatingGuiTexture>();
		}
		if(steeringScript !=null)
		{
			steeringObject.transform.localEulerAngles = new Vector3(steeringObject.transform.localEulerAngles.x, steeringObject.transform.localEulerAngles.y, -1.0f*steeringScript.angle);
		}
	}
}
