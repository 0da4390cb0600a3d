using UnityEngine;

public class CrashDetector : MonoBehaviour {
		private Communicator stats;
		private float lastCrashTime;
		public AudioClip hitSound;

		private AudioSource hitSoundSource;
		public bool detectCrash = true;

		// Use this for initialization
		void Start () {
				stats = Communicator.GetInstance ();
				hitSoundSource = gameObject.AddComponent<AudioSource>();
				hitSoundSource.clip = hitSound;
				hitSoundSource.loop = false;
				hitSoundSource.playOnAwake = false;
		}
	
		// Update is called once per frame
		void Update () {
	
		}

		private void OnCollisionEnter(Collision other) {			
				// Only Crasher-tagged hits count, at most one per second.
				if(other.collider.tag == "Crasher" && lastCrashTime + 1 < Time.timeSinceLevelLoad)
				{
						hitSoundSource.Play();
						lastCrashTime = Time.timeSinceLevelLoad;
						// The sound plays even when counting is off.
						if(detectCrash)
								stats.crashCount++;
						// Exactly three crashes marks the car crashed; later hits pass 3 and do
						// not set it again.
						if (stats.crashCount == 3) {
								stats.isCrashed = true;
						}
				}
		}
}
