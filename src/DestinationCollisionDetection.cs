using UnityEngine;

public class DestinationCollisionDetection : MonoBehaviour {
	private Communicator stats;
	
	// Use this for initialization
	void Start () {
		stats = Communicator.GetInstance ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnTriggerEnter(Collider other) {
		Debug.Log (other.gameObject.name);
		// Which flag is set depends on this object's own name, FrontCollider or RearCollider.
		if ((other.gameObject.name == "FrontCarCollider" || other.gameObject.name == "RearCarCollider") && gameObject.name == "FrontCollider") {
			stats.isFrontTriggered = true;
		}


		if ((other.gameObject.name == "FrontCarCollider" || other.gameObject.name == "RearCarCollider") && gameObject.name == "RearCollider") {
			stats.isRearTriggered = true;
		}
			
	}

	/// <summary>
	/// Any collider leaving clears the flag, not only the car's.
	/// </summary>
	private void OnTriggerExit(Collider other) {
		if (gameObject.name == "FrontCollider" && stats.isFrontTriggered) {
			stats.isFrontTriggered = false;
			return;
		}

		if (gameObject.name == "RearCollider" && stats.isRearTriggered) {
			stats.isRearTriggered = false;
		}
	}
}
