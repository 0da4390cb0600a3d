/*
 * Turns on-screen driving controls into input for the player's CarControllerV1_8. Each frame it
 * reads the ButtonInput flags on the race, brake and arrow textures and toggles a forward/reverse
 * gear on tap. It then fills motorInput, handBrake and steerInput, with steering taken from the
 * steering object, two arrows or the accelerometer according to the saved HandelingMode. HUD
 * objects and the player are found by name or tag and looked up again in Update while missing.
 * Camera state 3 on the shared Communicator goes with reverse.
 */
using UnityEngine;

public class VehicleControlsHUD : MonoBehaviour 
{
	private Communicator stats;
	
	public GameObject player;
	public GameObject miniGun;
	public GUITexture race;
	public GUITexture brake;
	public GUITexture gear;
	public Texture[] gearTextures;
	public GameObject steering;

	public GUITexture leftArrow;
	public GUITexture rightArrow;
	/// <summary>
	/// -1 means no mode applied yet; 0 is the wheel, 1 the arrows and 2 the accelerometer, matching
	/// the three mode methods.
	/// </summary>
	public int handlingMode = -1;

	/// <summary>
	/// +1 forward, -1 reverse; written straight into motorInput and flipped on each gear tap.
	/// </summary>
	public int direction = 1;
	
	private void Awake()
	{
		// Looked up in Awake so the references exist before Start sizes them; Start and Update
		// repeat any lookup that is still missing.
		steering = GameObject.Find("Steering");

		brake = GameObject.Find ("BrakePaddle").GetComponent<GUITexture>();

		gear = GameObject.Find ("Gear_Head_1").GetComponent<GUITexture>();

		race = GameObject.Find ("RacePaddle").GetComponent<GUITexture>();
	}

	private void Start () 
	{
		stats = Communicator.GetInstance();

		player = GameObject.FindGameObjectWithTag("Player");

		if(steering == null)
		{
			steering = GameObject.Find("Steering");
		}

		if(brake == null)
		{
			brake = GameObject.Find ("BrakePaddle").GetComponent<GUITexture>();
		}
		
		// Sizes are fractions of the screen, so on 1920 x 1080 the brake is 256 x 216 pixels.
		brake.pixelInset = new Rect (0f, 0f, Screen.width / 7.5f, Screen.height / 5f);

		if(gear == null)
		{
			gear = GameObject.Find ("Gear_Head_1").GetComponent<GUITexture>();
		}
		
		gear.pixelInset = new Rect (0f, 0f, Screen.width / 13.15f, Screen.height / 5f);
		
		if(race == null)
		{
			race = GameObject.Find ("RacePaddle").GetComponent<GUITexture>();
		}
		
		race.pixelInset = new Rect (0f, 0f, Screen.width / 7.5f, Screen.height / 3.47f);

		if(leftArrow != null)
		{
			// Both arrow sides use the screen width, so the arrows stay square.
			leftArrow.pixelInset = new Rect (0f, 0f, Screen.width / 7.5f, Screen.width / 7.5f);
			rightArrow.pixelInset = new Rect (0f, 0f, Screen.width / 7.5f, Screen.width / 7.5f);
		}

		// A missing key reads as 0, so the steering wheel is the default. Without the steering
		// object the mode stays -1 until Update finds it.
		handlingMode = steering == null ? -1 : PlayerPrefs.GetInt ("HandelingMode");

		if(handlingMode == 0)
		{
			SteeringHaldelingMode();
		}
		else if(handlingMode == 1)
		{
			ArrowsHandelingMode();
		}
		else if(handlingMode == 2)
		{
			AccelerometerHandelingMode();
		}
	}

	private void Update()
	{
		if(player == null)
		{
			player = GameObject.FindGameObjectWithTag("Player");
		}
		
		if(steering == null)
		{
			steering = GameObject.Find("Steering");
		}
		else if(steering != null)
		{
			// Applies the saved mode once, on the first frame after a missing steering object
			// turns up.
			if(handlingMode == -1)
			{
				handlingMode = PlayerPrefs.GetInt ("HandelingMode");

				if(handlingMode == 0)
				{
					SteeringHaldelingMode();
				}
				else if(handlingMode == 1)
				{
					ArrowsHandelingMode();
				}
				else if(handlingMode == 2)
				{
					AccelerometerHandelingMode();
				}
			}
		}
		
		if(brake == null)
		{
			brake = GameObject.Find ("BrakePaddle").GetComponent<GUITexture>();
			brake.pixelInset = new Rect (0f, 0f, Screen.width / 7.5f, Screen.height / 5f);
		}

		if(gear == null)
		{
			gear = GameObject.Find ("Gear_Head_1").GetComponent<GUITexture>();
			gear.pixelInset = new Rect (0f, 0f, Screen.width / 13.15f, Screen.height / 5f);
		}
		
		if(race == null)
		{
			race = GameObject.Find ("RacePaddle").GetComponent<GUITexture>();
			race.pixelInset = new Rect (0f, 0f, Screen.width / 7.5f, Screen.height / 3.47f);
		}

		if(Input.GetKeyUp(KeyCode.I))
		{
			if(stats.currentCameraState == 3)
			{
				stats.currentCameraState = 0;

				player.GetComponent<CarControllerV1_8>().reversing = false;
			}
			else if(stats.currentCameraState == 0)
			{
				stats.currentCameraState = 3;

				player.GetComponent<CarControllerV1_8>().reversing = true;
			}
		}

		// With two or more touches, a lifting second touch on the gear switches it. When direction
		// is -1, the first touch is also checked, but both of its branches end in forward, so each
		// such tap switches gear and direction flips once.
		if(Input.touchCount > 1)
		{
			if(gear.HitTest(Input.GetTouch(1).position))
			{
				if(Input.GetTouch(1).phase == TouchPhase.Ended)
				{
					if(direction == 1)
					{
				    	gear.texture = gearTextures[1];
					
						stats.lastCameraState = stats.currentCameraState;
					
						stats.currentCameraState = 3;

						player.GetComponent<CarControllerV1_8>().reversing = true;
					}
					else
					{
						if(gear.HitTest(Input.GetTouch(0).position) && Input.GetTouch(0).phase == TouchPhase.Ended)
						{
							if(direction == 1)
							{
						    	gear.texture = gearTextures[1];
							
								stats.lastCameraState = stats.currentCameraState;
							
								stats.currentCameraState = 3;

								player.GetComponent<CarControllerV1_8>().reversing = true;
							}
						   	else
							{
								gear.texture = gearTextures[0];
					
								stats.currentCameraState = stats.lastCameraState;

								player.GetComponent<CarControllerV1_8>().reversing = false;
							}
						}
						else
						{
						    gear.texture = gearTextures[0];
						
							stats.currentCameraState = stats.lastCameraState;

							player.GetComponent<CarControllerV1_8>().reversing = false;
						}
					}

					direction *= -1;
				}
			}
		}
		else if(Input.touchCount > 0)
		{
			if(gear.HitTest(Input.GetTouch(0).position))
			{
				if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					// Going into reverse saves the camera state in lastCameraState, so going
					// forward restores it.
					if(direction == 1)
					{
				    	gear.texture = gearTextures[1];
					
						stats.lastCameraState = stats.currentCameraState;
					
						stats.currentCameraState = 3;

						player.GetComponent<CarControllerV1_8>().reversing = true;
					}
				   	else
					{
						gear.texture = gearTextures[0];
						
						stats.currentCameraState = stats.lastCameraState;

						player.GetComponent<CarControllerV1_8>().reversing = false;
					}

					direction *= -1;
				}
			}
		}

		// motorInput takes direction, so holding the race pedal in reverse gives -1, and releasing
		// it gives 0.
		if(race.GetComponent<ButtonInput>().isActive == true)
		{
			player.GetComponent<CarControllerV1_8>().motorInput = direction;
		}
		else if(race.GetComponent<ButtonInput>().isActive == false)
		{
			player.GetComponent<CarControllerV1_8>().motorInput = 0;
		}

		if(brake.GetComponent<ButtonInput>().isActive == true)
		{
			player.GetComponent<CarControllerV1_8>().handBrake = true;
		}
		else if(brake.GetComponent<ButtonInput>().isActive == false)
		{
			player.GetComponent<CarControllerV1_8>().handBrake = false;
		}

		// In mode 2 (accelerometer), steerInput moves 10% a frame toward 1.6 times
		// Input.acceleration.x, so a tilt of 0.5 aims at 0.8.
		if(handlingMode == 0)
		{
			// The wheel angle is scaled by 0.0028, so an angle of 180 gives a steerInput of 0.504.
			player.GetComponent<CarControllerV1_8>().steerInput = steering.GetComponent<rotatingGuiTexture>().angle * 0.0028f;

		}
		else if(handlingMode == 1)
		{
			// ARROWS
			if(leftArrow != null)
			{
				// Each frame steerInput moves 10% of the way to -1, 1 or 0, and left wins when
				// both arrows are held. From 0, holding left gives -0.1, then -0.19.
				if(leftArrow.GetComponent<ButtonInput>().isActive == true)
				{
					player.GetComponent<CarControllerV1_8>().steerInput = Mathf.Lerp(player.GetComponent<CarControllerV1_8>().steerInput, -1f, 0.1f);
				}
				else if(rightArrow.GetComponent<ButtonInput>().isActive == true)
				{
					player.GetComponent<CarControllerV1_8>().steerInput = Mathf.Lerp(player.GetComponent<CarControllerV1_8>().steerInput, 1f, 0.1f);
				}
				else if(leftArrow.GetComponent<ButtonInput>().isActive == false && rightArrow.GetComponent<ButtonInput>().isActive == false)
				{
					player.GetComponent<CarControllerV1_8>().steerInput = Mathf.Lerp(player.GetComponent<CarControllerV1_8>().steerInput, 0f, 0.1f);
				}
			}
		}
		else if(handlingMode == 2)
		{
			// ACCELEROMETER
			player.GetComponent<CarControllerV1_8>().steerInput = Mathf.Lerp(player.GetComponent<CarControllerV1_8>().steerInput, Input.acceleration.x * 1.6f, 0.1f);
		}
	}

	/// <summary>
	/// Each mode method shows its own steering controls, moves the brake and gear to fixed
	/// positions and stores the mode under HandelingMode without calling PlayerPrefs.Save. It also
	/// sets handlingMode, so Update takes the matching steering branch. Steering, brake and gear
	/// must already be found.
	/// </summary>
	public void SteeringHaldelingMode()
	{
		steering.gameObject.SetActive(true);

		if(leftArrow != null)
		{
			leftArrow.gameObject.SetActive(false);
			rightArrow.gameObject.SetActive(false);
		}

		brake.transform.localPosition = new Vector3(0.69f, 0.03f, 0f);

		gear.transform.localPosition = new Vector3(0.91f, 0.5f, 0f);

		PlayerPrefs.SetInt ("HandelingMode", 0);

		handlingMode = 0;
	}

	public void ArrowsHandelingMode()
	{
		steering.gameObject.SetActive(false);

		if(leftArrow != null)
		{
			leftArrow.gameObject.SetActive(true);
			rightArrow.gameObject.SetActive(true);
		}

		brake.transform.localPosition = new Vector3(0.69f, 0.03f, 0f);

		// The gear sits higher here (y 0.65) than in wheel mode.
		gear.transform.localPosition = new Vector3(0.9f, 0.65f, 0f);

		PlayerPrefs.SetInt ("HandelingMode", 1);

		handlingMode = 1;
	}

	public void AccelerometerHandelingMode()
	{
		steering.gameObject.SetActive(false);

		if(leftArrow != null)
		{
			leftArrow.gameObject.SetActive(false);
			rightArrow.gameObject.SetActive(false);
		}

		brake.transform.localPosition = new Vector3(0.69f, 0.03f, 0f);
		
		// The gear moves lower and further left here than in the other two modes.
		gear.transform.localPosition = new Vector3(0.86f, 0.38f, 0f);

		PlayerPrefs.SetInt ("HandelingMode", 2);

		handlingMode = 2;
	}
}
