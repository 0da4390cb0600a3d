/*
 * Turns this object smoothly toward an active object tagged direction, and re-collects the tagged
 * objects every Update.
 */
using UnityEngine;


public class DirectionalArrowScript : MonoBehaviour
{
		private Transform Target;
		private GameObject[] targets;
		public float damping;
	
		
		void Start ()
		{
		}
		void Update ()
		{
				targets = GameObject.FindGameObjectsWithTag("direction");
				
		}
		
		void LateUpdate () {
				// The last active match in the list wins. If none is active, the previous Target
				// is kept.
				for (int i=0; i < targets.Length; i++) {
						if(targets[i].gameObject.activeSelf)
								Target = targets[i].transform;
				}
				if (Target)
				{
						Quaternion rotation = Quaternion.LookRotation(Target.position - transform.position);
						transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
				}
				
		}
}
