/*
 * Rotates rotationObject about its vertical axis while one finger drags sideways, then lets it
 * coast after the finger lifts.
 */
using UnityEngine;

public class CameraTouchMovementScript : MonoBehaviour {

		public Vector2 lastPoint;
		private bool rotate = false;
		private float offsety;
		private float offsetx;
		public float speed = 0.1f;
		public GameObject rotationObject;
		
		// Use this for initialization
		void Start () {
	
		}
	
		// Update is called once per frame
		void Update () {
				
				if (rotate) {
						rotationObject.transform.Rotate (0, offsety * speed, 0);
						// Each frame speed keeps 90 percent of its value. From 0.1 it drops below
						// 0.01 after 22 frames, and the coast then stops. The coast reuses the
						// last drag's offsety.
						speed = Mathf.Lerp (speed, 0.0f, 0.1f);
						if (speed < 0.01) {
								rotate = false;
						}
				}
				
				// Any new touch cancels a coast and restores full speed.
				if (Input.touches.Length > 0) {
						rotate = false;
						speed = 0.1f;
						Touch T = Input.touches [0];
					
						if (T.phase == TouchPhase.Began) {
								lastPoint = T.position;
						} else if (T.phase == TouchPhase.Moved) {
								offsety = T.position.x - lastPoint.x;
								offsetx = T.position.y - lastPoint.y;
								rotationObject.transform.Rotate (0, offsety * speed, 0);
								lastPoint = T.position;
						} else if (T.phase == TouchPhase.Ended) {
								lastPoint = T.position;
								rotate = true;
						}
				}
		}
}
