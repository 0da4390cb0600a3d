using UnityEngine;

/// <summary>
/// On the Music object: holds the engine clip that CarScript gives the car named Alfa_RomeoBig.
/// </summary>
public class MusicScript : MonoBehaviour {
	public AudioClip car;
}
