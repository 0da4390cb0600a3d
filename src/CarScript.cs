/*
 * Drives a four-wheel car from on-screen touch controls: an accelerator, a brake and a gear
 * toggle, with the steering angle read from a rotatingGuiTexture component. Each LateUpdate it
 * reads the shared Communicator state, shows or hides controls by gameState, publishes the car's
 * speed, picks a gear ratio through ShiftGears, and then applies motor torque, braking and steer
 * angle to the WheelColliders. Up to two touches are tested, the second before the first. Torque
 * is then cleared whenever no touch is on the accelerator. In the Windows editor with useKeyboard
 * set, keyboard axes override the touch result.
 */
using UnityEngine;

public class CarScript : MonoBehaviour {
		private Communicator stats;
		public WheelCollider FrontLeftWheel;
		public WheelCollider FrontRightWheel;
		public WheelCollider RearLeftWheel;
		public WheelCollider RearRightWheel;
		
		/// <summary>
		/// CurrentGear indexes this array, and torque is divided by the chosen entry, so it needs
		/// at least one non-zero ratio.
		/// </summary>
		public float[] GearRatio;
		public int CurrentGear = 0;
		public float EngineRPM;
		public float EngineTorque = 600;
		public float MaxEngineRPM = 3000;
		public float MinEngineRPM = 1000;
		
		public GameObject steering;
		public float angle;
		public float turnMultiplier;
		
		/// <summary>
		/// A direction sign, 1 forward or -1 reverse, that multiplies touch torque. It is separate
		/// from CurrentGear, which indexes GearRatio.
		/// </summary>
		public int currentGear = 1;
		public GUITexture gearHead;
		public Texture gearHeadReverse;
		public GUITexture accelerator;
		public GUITexture brake;
		
	
		public GameObject COG;
		
		public GameObject rearLightLeft;
		public GameObject rearLightRight;

		public AudioClip skidSound;
		private AudioSource skidSoundSource;
		public bool useKeyboard;

		/// <summary>
		/// Throttle factor: 1 while the accelerator is touched, 0 while braking.
		/// </summary>
		public float move = 1.0f;
		
		void Awake() {
				// Only the object named Alfa_RomeoBig takes its engine clip from the car field of
				// the MusicScript on the object named Music.
				if(gameObject.name == "Alfa_RomeoBig") {
						audio.clip = GameObject.Find ("Music").gameObject.GetComponent<MusicScript>().car;
				}
		}
		// Use this for initialization
		void Start () {
				stats = Communicator.GetInstance ();
				RenderSettings.haloStrength = 0.0f;
				rearLightLeft.GetComponent<Light>().range = 4;
				rearLightLeft.GetComponent<Light>().color = new Color (0.8313f, 0.2705f, 0.2705f);
				rearLightLeft.GetComponent<Light>().intensity = 0.5f;
				rearLightRight.GetComponent<Light>().range = 4;
				rearLightRight.GetComponent<Light>().color = new Color (0.8313f, 0.2705f, 0.2705f);
				rearLightRight.GetComponent<Light>().intensity = 0.5f;
				// Only that car starts its engine sound here, at low volume. Other cars only get
				// full volume.
				if(gameObject.name == "Alfa_RomeoBig") {
						audio.volume = 0.15f;
						audio.Play ();
				}
				else {
						audio.volume = 1.0f;
				}
				// Applied here and again every LateUpdate, so moving the COG child changes
				// handling at once.
				rigidbody.centerOfMass = COG.transform.localPosition;
				// At 1920x1080 the gear head is about 146x216 pixels, the brake 256x216, and the
				// accelerator 256x432.
				gearHead.pixelInset = new Rect (0, 0, Screen.width / 13.15f, Screen.height / 5f);
				brake.pixelInset = new Rect (0, 0, Screen.width / 7.5f, Screen.height / 5f);
				accelerator.pixelInset = new Rect (0, 0, Screen.width / 7.5f, Screen.height / 2.5f);
				// A second AudioSource lets the looping skid sound play over the engine sound on
				// the main source.
				skidSoundSource = gameObject.AddComponent<AudioSource>();
				skidSoundSource.clip = skidSound;
				skidSoundSource.loop = true;
				skidSoundSource.volume = 0.7f;
				skidSoundSource.playOnAwake = false;
		}
	
		// Update is called once per frame
		private void LateUpdate() {
				
				if (stats.gameState == 5 && steering.activeSelf) {
						steering.SetActive(false);
				} else if (stats.gameState == 1 && !steering.activeSelf) {
						steering.SetActive(true);
				}

				// The skid loop follows the shared playSkidSound flag: it starts once while the
				// flag is set and stops as soon as it clears.
				if(stats.playSkidSound && !skidSoundSource.isPlaying)
						skidSoundSource.Play();
				else if(!stats.playSkidSound)
						skidSoundSource.Stop();
			
				stats.carVelocity = gameObject.rigidbody.velocity.magnitude;
				// In gameState 4 all controls are hidden, and the engine volume is zeroed further
				// down.
				if (stats.gameState == 4) {	
						gearHead.gameObject.SetActive(false);
						accelerator.gameObject.SetActive(false);
						brake.gameObject.SetActive(false);
						steering.gameObject.SetActive(false);
				}

				// The controls come back only once when the state is 1, start has been tapped and
				// the game is not paused. The gearHead check keeps this from firing again every
				// frame.
				if (stats.gameState == 1 && stats.tapTopStartPressed && !stats.isPaused && !gearHead.gameObject.activeSelf) {
						gearHead.gameObject.SetActive(true);
						accelerator.gameObject.SetActive(true);
						brake.gameObject.SetActive(true);
						steering.gameObject.SetActive(true);
				}

				rigidbody.centerOfMass = COG.transform.localPosition;
				angle = steering.GetComponent<rotatingGuiTexture>().angle;

				// Drag grows with speed; at 25 units per second the drag is 0.1.
				rigidbody.drag = rigidbody.velocity.magnitude / 250;

				// The average front-wheel rpm times the current ratio; for example, 800 rpm at
				// ratio 4 gives 3200, which ShiftGears then acts on.
				EngineRPM = ((FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2) * GearRatio[CurrentGear];
				ShiftGears();
				// Pitch rises with speed: 0.5 at rest, 1.1 at 20 units per second.
				audio.pitch = 0.5f + (rigidbody.velocity.magnitude * 0.03f);

				if (stats.gameState == 4)
				audio.volume = 0.0f;
				if (Input.touchCount > 1) {

						// The second touch is handled before the first, so both fingers can press
						// different controls at once.
						if (accelerator.HitTest(Input.GetTouch(1).position)) {
								move = 1.0f;
								rigidbody.constraints = RigidbodyConstraints.None;
								// With EngineTorque 600 and ratio 2, each wheel gets 300 forward,
								// or -300 when currentGear is -1 for reverse.
								FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * move * currentGear;
								FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * move * currentGear;
								RearLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * move * currentGear;
								RearRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * move * currentGear;
						} 
						if (gearHead.HitTest(Input.GetTouch(1).position)) {
								if(Input.GetTouch(1).phase == TouchPhase.Ended) {
										// The gear toggle acts only when the touch ends, so
										// holding it flips the direction once. Forward selects
										// camera state 0 and reverse selects 3.
										currentGear = -1* currentGear;
										if(currentGear == 1)
												stats.currentCameraState = 0;
										else if (currentGear == -1)
												stats.currentCameraState = 3;
										// Swapping through ref leaves the previous texture in
										// gearHeadReverse, so the next toggle restores it.
										SwapTextures(ref gearHead, ref gearHeadReverse);
								}
						}
						
						if(brake.HitTest(Input.GetTouch(1).position)) {
								move = 0.0f;
								// With move at 0 this target is the zero vector, so the lerps
								// below pull velocity toward a stop.
								Vector3 vector3 = transform.forward * currentGear * EngineTorque * move;
								
								// Below 1 unit per second the car is frozen in place. A later
								// accelerator touch clears the constraints.
								if (rigidbody.velocity.magnitude < 1f) {
										rigidbody.constraints = RigidbodyConstraints.FreezeAll;
								} else {
										if (rigidbody.velocity.magnitude > 0.0) {
												// Huge drag plus a step of up to 5 units toward
												// zero, followed by a 20 percent lerp, gives the
												// second touch's brake a hard stop.
												rigidbody.drag = 10000;
												rigidbody.velocity = Vector3.MoveTowards (rigidbody.velocity, new Vector3 (0.0f, 0.0f, 0.0f), 5.0f);
										} else 
												rigidbody.velocity = new Vector3 (0.0f, 0.0f, 0.0f);
										
										
										rigidbody.velocity = new Vector3 (Mathf.Lerp (rigidbody.velocity.x, vector3.x, 0.2f),  
																		  Mathf.Lerp (rigidbody.velocity.y, vector3.y, 0.2f),  			
																		  Mathf.Lerp (rigidbody.velocity.z, vector3.z, 0.2f));
								}
								
								// Only rear torque is cleared here; the torque clearing after the
								// touch checks handles the rest.
								RearLeftWheel.motorTorque = 0;
								RearRightWheel.motorTorque = 0;
								if(!rearLightLeft.activeSelf)
										TurnOnRearLights();       
						}
						if(brake.HitTest(Input.GetTouch(1).position)) {
								// The brake lights stay on while the brake is held and go off when
								// that touch ends.
								if(Input.GetTouch(1).phase == TouchPhase.Ended) {
										TurnOffRearLights();
								}
						}
				}
				
				if(Input.touchCount > 0) {
						if (accelerator.HitTest(Input.GetTouch(0).position)) {
								move = 1.0f;
								rigidbody.constraints = RigidbodyConstraints.None;
								FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * move * currentGear;
								FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * move * currentGear;
								RearLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * move * currentGear;
								RearRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * move * currentGear;
						} 
						
						if (gearHead.HitTest(Input.GetTouch(0).position)) {
								if(Input.GetTouch(0).phase == TouchPhase.Ended) {
										currentGear = -1* currentGear;
										if (currentGear == 1)
												stats.currentCameraState = 0;
										else if(currentGear == -1)
												stats.currentCameraState = 3;
										
										SwapTextures(ref gearHead, ref gearHeadReverse);
								}
						}
						
						if(brake.HitTest(Input.GetTouch(0).position)) {
								move = 0.0f;
								Vector3 vector3 = transform.forward * currentGear * EngineTorque * move;
								// An object named Esclade is never frozen and always slows by a 10
								// percent lerp per frame instead.
								if (rigidbody.velocity.magnitude < 1 && gameObject.name != "Esclade") {
										rigidbody.constraints = RigidbodyConstraints.FreezeAll;
								} else {
										rigidbody.velocity = new Vector3(Mathf.Lerp(rigidbody.velocity.x, vector3.x, 0.1f), Mathf.Lerp(rigidbody.velocity.y, vector3.y,0.1f), Mathf.Lerp(rigidbody.velocity.z, vector3.z, 0.1f));
								}
								FrontLeftWheel.motorTorque = 0;
								FrontRightWheel.motorTorque = 0;
								RearLeftWheel.motorTorque = 0;
								RearRightWheel.motorTorque = 0;
								
								if(!rearLightLeft.activeSelf)
										TurnOnRearLights();
						}
						if(brake.HitTest(Input.GetTouch(0).position)) {
								if(Input.GetTouch(0).phase == TouchPhase.Ended) {
										TurnOffRearLights();
								}
						}
				}
				
				// If any touch is on the accelerator, the torque set above survives; otherwise all
				// four wheels coast, including when there is no touch at all.
				if (Input.touchCount > 1) {
						if(!accelerator.HitTest(Input.GetTouch(1).position)) {
								if (!accelerator.HitTest(Input.GetTouch(0).position)) {
										FrontLeftWheel.motorTorque = 0;
										FrontRightWheel.motorTorque = 0;
										RearLeftWheel.motorTorque = 0;
										RearRightWheel.motorTorque = 0;
								}
						}

				} else if (Input.touchCount > 0) {
						
						if (!accelerator.HitTest(Input.GetTouch(0).position)) {
								FrontLeftWheel.motorTorque = 0;
								FrontRightWheel.motorTorque = 0;
								RearLeftWheel.motorTorque = 0;
								RearRightWheel.motorTorque = 0;
						}
				}
				else if (Input.touchCount == 0) {
						FrontLeftWheel.motorTorque = 0;
						FrontRightWheel.motorTorque = 0;
						RearLeftWheel.motorTorque = 0;
						RearRightWheel.motorTorque = 0;
				}
				// Maps the wheel's angle to a steer angle; for example, angle 90 with
				// turnMultiplier 40 gives 10 degrees.
				FrontLeftWheel.steerAngle = turnMultiplier * (angle / 360);
				FrontRightWheel.steerAngle = turnMultiplier * (angle / 360);
			
				// This replaces both touch steering and touch torque, and the torque ignores the
				// currentGear direction sign.
				if (Application.platform == RuntimePlatform.WindowsEditor && useKeyboard)
				{
						FrontLeftWheel.steerAngle = turnMultiplier * Input.GetAxis("Horizontal");
						FrontRightWheel.steerAngle = turnMultiplier * Input.GetAxis("Horizontal");
						FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] *  Input.GetAxis("Vertical");
						FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] *  Input.GetAxis("Vertical");
						RearLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] *  Input.GetAxis("Vertical");
						RearRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] *  Input.GetAxis("Vertical");
				}
		}
	
		/// <summary>
		/// Shifts only when EngineRPM leaves the range from MinEngineRPM to MaxEngineRPM. If no
		/// ratio fits, CurrentGear stays as it is.
		/// </summary>
		public void ShiftGears(){
				int AppropriateGear;
				if (EngineRPM >= MaxEngineRPM)
				{
						AppropriateGear = CurrentGear;
						for ( int i = 0; i < GearRatio.Length; i++ )
						{
								// Upshift scan from index 0. With ratios {4,3,2} and 800
								// front-left rpm, 3200 fails and 2400 passes, so gear 1 is chosen.
								if (FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM )
								{
										AppropriateGear = i;
										break;
								}
						}
						
						CurrentGear = AppropriateGear;
				}
				
				if (EngineRPM <= MinEngineRPM)
				{
						AppropriateGear = CurrentGear;
						
						// Downshift scan from the last index, picking the first ratio that lifts
						// front-left rpm above MinEngineRPM.
						for ( int j = GearRatio.Length-1; j >= 0; j-- )
						{
								if (FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM)
								{
										AppropriateGear = j;
										break;
								}
						}
						
						CurrentGear = AppropriateGear;
				}
		}
		/// <summary>
		/// The GUITexture shows y's texture, and the texture it showed before is written back
		/// through y.
		/// </summary>
		public void SwapTextures(ref GUITexture x, ref Texture y) {
				Texture temp = x.texture;
				x.texture = y;
				y = temp;
		}

		public void TurnOnRearLights() {
				rearLightLeft.gameObject.SetActive(true);
				rearLightRight.gameObject.SetActive(true);
		}
	
		public void TurnOffRearLights() {
				rearLightLeft.gameObject.SetActive(false);
				rearLightRight.gameObject.SetActive(false);
		}
}
