using UnityEngine;

/// <summary>
/// Only a car collider can pass a checkpoint; the next one is shown and this one destroyed. The
/// last checkpoint, with no next, is never removed.
/// </summary>
public class CheckPoint : MonoBehaviour {
	private Communicator stats;
	public GameObject nextCheckPoint;

	// Use this for initialization
	void Start () {
		stats = Communicator.GetInstance ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnTriggerEnter(Collider other) {
		if (nextCheckPoint != null) {
			if (other.gameObject.name == "FrontCarCollider" || other.gameObject.name == "RearCarCollider") {
				nextCheckPoint.gameObject.SetActive (true);
				Destroy (gameObject);
			}
		}
	}
}
