using UnityEngine;

public class DestinationCollisionDetection : MonoBehaviour {
	private Communicator stats;
	// The car's colliders now inside this trigger.
	private int carCollidersInside;
	
	// Use this for initialization
	void Start () {
		stats = Communicator.GetInstance ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnTriggerEnter(Collider other) {
		Debug.Log (other.gameObject.name);
		if (other.gameObject.name == "FrontCarCollider" || other.gameObject.name == "RearCarCollider")
			carCollidersInside++;
		// Which flag is set depends on this object's own name, FrontCollider or RearCollider.
		if ((other.gameObject.name == "FrontCarCollider" || other.gameObject.name == "RearCarCollider") && gameObject.name == "FrontCollider") {
			stats.isFrontTriggered = true;
		}


		if ((other.gameObject.name == "FrontCarCollider" || other.gameObject.name == "RearCarCollider") && gameObject.name == "RearCollider") {
			stats.isRearTriggered = true;
		}
			
	}

	/// <summary>
	/// The flag clears when the last of the car's colliders has left.
	/// </summary>
	private void OnTriggerExit(Collider other) {
		if (other.gameObject.name != "FrontCarCollider" && other.gameObject.name != "RearCarCollider" || --carCollidersInside > 0)
			return;
		if (gameObject.name == "FrontCollider" && stats.isFrontTriggered) {
			stats.isFrontTriggered = false;
			return;
		}

		if (gameObject.name == "RearCollider" && stats.isRearTriggered) {
			stats.isRearTriggered = false;
		}
	}
}
