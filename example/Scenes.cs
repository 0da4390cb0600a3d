/*
 * Builds every scene in code and hands the builders to Host in build order, so BootStrap is index
 * 0, MainMenu 1, Level1 2, Level2 3 and the two free-roam scenes 4 and 5. Each builder creates
 * GameObjects through Obj and the small helpers below, sets the names and tags that scripts search
 * for, and fills the scripts' public fields directly. Host runs a whole builder before any Awake
 * and then awakens only objects active in the hierarchy, so the fields set here are in place by
 * Awake. Level serves four scenes, and hudControls picks VehicleControlsHUD with CarControllerV1_8
 * or CarScript with checkpoints.
 */
using Analytics;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code with the objects, names, tags and components that the scripts
/// look up or are given, in build order. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
	public static void Register ()
	{
		Host.AddScene ("BootStrap", BootStrap);
		Host.AddScene ("MainMenu", MainMenu);
		Host.AddScene ("Level1", () => Level (1, true));
		Host.AddScene ("Level2", () => Level (2, false));
		// Free roam drives the vehicle chosen in the menu: 0 the car on the HUD controls, 1 the CarScript car.
		Host.AddScene ("FreeRoam", () => Level (0, PlayerPrefs.GetInt ("carid") == 0));
		// Both free-roam lambdas read carid each time the scene loads, not at registration, so the
		// menu's latest choice applies.
		Host.AddScene ("FreeRoam_Desert", () => Level (0, PlayerPrefs.GetInt ("carid") == 0));
	}

	public static void BootStrap ()
	{
		// The pause menu's children in the order BootStrapLevel and GameController use them.
		GameObject pause = Obj ("PauseMenu");
		pause.tag = "PauseMenu";
		Gui ("Resume", 0.1f, 0.4f, pause);
		Gui ("Restart", 0.4f, 0.4f, pause);
		Gui ("Quit to menu", 0.7f, 0.4f, pause);
		Gui ("PauseBackground", 0, 0, pause);
		Label ("ResumeText", pause);
		Label ("RestartText", pause);
		Label ("QuitText", pause);
		// The loading screen is a root object built inactive, so it is not awakened when the scene
		// loads.
		GUITexture loading = Gui ("LoadingScreen", 0, 0, null, false);
		loading.tag = "LoadingScreen";
		BootStrapLevel boot = Obj ("BootStrapLevel").AddComponent<BootStrapLevel> ();
		boot.loadingScreen = loading.gameObject;
		boot.pauseMenu = pause;
		boot.canvas_1 = Obj ("Canvas_1");
		boot.canvas_2 = Obj ("Canvas_2", null, false);
		// The ads and analytics objects call DontDestroyOnLoad in their Awake, so they outlive
		// this scene; later scenes do not build them again.
		boot.adContent = Obj ("AdsObject");
		boot.adContent.tag = "adsObject";
		boot.adContent.AddComponent<GoogleMobileAdsDemoScript> ();
		Obj ("Analytics").AddComponent<GoogleAnalytics> ();
	}

	public static void MainMenu ()
	{
		MenuScript menu = Obj ("Menu").AddComponent<MenuScript> ();
		menu.mainMenuPanel = Obj ("MainMenuPanel");
		// The secondary panels start inactive, so only the main panel shows when the menu opens.
		menu.levelMenuPanel = Obj ("LevelMenuPanel", null, false);
		menu.carSelectionMenu = Obj ("CarSelectionMenu", null, false);
		menu.rateWindow = Obj ("RateWindow", null, false);
		menu.musicObject = Music ();
		menu.volumeSlider = Obj ("MusicVolume").AddComponent<Slider> ();
		// Two sub-level screens, levels 1–2 and 3–4, each built inactive under the inactive level
		// panel.
		menu.subLevelScreens = new[] { LevelScreen (menu.levelMenuPanel, 1, 2), LevelScreen (menu.levelMenuPanel, 3, 4) };
		// The showroom: a drag spins the vehicle stand, the turntable turns, the camera tilts.
		GameObject stand = Obj ("VehicleStand");
		// The first vehicle starts shown and the second hidden; both sit on the stand that a
		// camera drag turns.
		menu.cameraPositions = new[] { Vehicle ("Vehicle_1", stand, true), Vehicle ("Vehicle_2", stand, false) };
		Obj ("Turntable").AddComponent<RotationScriptSimple> ();
		GameObject camera = Obj ("MenuCamera");
		// Camera.main looks for a Camera on a MainCamera-tagged object, so both the tag and the
		// component are needed.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		camera.AddComponent<RotationScrpt> ();
		camera.AddComponent<CameraTouchMovementScript> ().rotationObject = stand;
		GameObject light = Obj ("ShowroomLight");
		light.AddComponent<Light> ();
		light.AddComponent<ChangeColor> ();
		Obj ("ApplicationManager").AddComponent<ApplicationManager> ();
	}

	// A level: the car (driven through VehicleControlsHUD or CarScript), the HUD, the parking spot,
	// the camera and everything GameController is given or finds by name.
	public static void Level (int level, bool hudControls)
	{
		// The CarScript car must be named Alfa_RomeoBig, the car that MusicScript's clip is meant
		// for.
		GameObject car = Obj (hudControls ? "PlayerCar" : "Alfa_RomeoBig");
		car.tag = "Player";
		car.AddComponent<AudioSource> ();
		car.AddComponent<Rigidbody> ();
		car.AddComponent<CrashDetector> ();
		// Wheel order is front left, front right, rear left, rear right; both control paths below
		// assign the wheels by these indexes.
		WheelCollider[] wheels = new WheelCollider[4];
		for (int i = 0; i < 4; i++)
			wheels [i] = Obj ("Wheel_" + i, car).AddComponent<WheelCollider> ();
		Obj ("FrontCarCollider", car).AddComponent<Collider> ();
		Obj ("RearCarCollider", car).AddComponent<Collider> ();
		// FollowCamera keeps the main camera behind and above this point, so the view moves and
		// turns with the car.
		GameObject cameraTarget = Obj ("CameraTarget", car);
		GameObject cockpit = Obj ("CockpitCamera", car);
		cockpit.tag = "cockpit";
		// The cockpit point sits 0.4 left of centre, 1.1 up and 0.2 forward in the car's space.
		cockpit.transform.localPosition = new Vector3 (-0.4f, 1.1f, 0.2f);
		GameObject wheelModel = Obj ("SteeringWheelModel", cockpit);
		// The wheel model turns itself, because its own object is its steeringObject.
		wheelModel.AddComponent<SteeringObjectRotator> ().steeringObject = wheelModel;
		Obj ("EngineSound", car).AddComponent<AudioSource> ();
		Obj ("SkidSound", car).AddComponent<AudioSource> ();

		GameObject hud = Obj ("HUD");
		GUITexture steering = Gui ("Steering", 0.03f, 0.05f, hud);
		// HitTest and Host.PointOn place the wheel from its viewport position plus this inset. At
		// 1280×720 it spans 38.4 to 288.4 across and 36 to 286 up, with its centre at (163.4,
		// 161).
		steering.pixelInset = new Rect (0, 0, 250, 250);
		steering.gameObject.AddComponent<rotatingGuiTexture> ();
		if (hudControls) {
			VehicleControlsHUD controls = hud.AddComponent<VehicleControlsHUD> ();
			Button ("RacePaddle", 0.84f, 0.03f, hud);
			Button ("BrakePaddle", 0, 0, hud);
			Gui ("Gear_Head_1", 0, 0, hud);
			controls.leftArrow = Button ("LeftArrow", 0.02f, 0.45f, hud);
			controls.rightArrow = Button ("RightArrow", 0.17f, 0.45f, hud);
			controls.gearTextures = new[] { new Texture (), new Texture () };
			CarControllerV1_8 controller = car.AddComponent<CarControllerV1_8> ();
			controller.frontLeftWheel = wheels [0];
			controller.frontRightWheel = wheels [1];
			controller.rearLeftWheel = wheels [2];
			controller.rearRightWheel = wheels [3];
		} else {
			CarScript driving = car.AddComponent<CarScript> ();
			driving.FrontLeftWheel = wheels [0];
			driving.FrontRightWheel = wheels [1];
			driving.RearLeftWheel = wheels [2];
			driving.RearRightWheel = wheels [3];
			// Four forward gear ratios, highest first.
			driving.GearRatio = new[] { 4.3f, 2.7f, 1.9f, 1.4f };
			driving.turnMultiplier = 30;
			driving.steering = steering.gameObject;
			driving.accelerator = Gui ("Accelerator", 0.84f, 0.03f, hud);
			driving.brake = Gui ("Brake", 0.69f, 0.03f, hud);
			driving.gearHead = Gui ("GearHead", 0.91f, 0.5f, hud);
			driving.gearHeadReverse = new Texture ();
			driving.COG = Obj ("COG", car);
			driving.rearLightLeft = RearLight ("RearLightLeft", car);
			driving.rearLightRight = RearLight ("RearLightRight", car);
			driving.skidSound = new AudioClip ();
			Music ();
			// Checkpoints lead to the spot; the arrow points at the one that is shown.
			CheckPoint first = Obj ("CheckPoint_1").AddComponent<CheckPoint> ();
			first.tag = "direction";
			first.transform.position = new Vector3 (0, 0, 10);
			// The second checkpoint starts inactive at 20 across and 20 ahead, beyond the first at
			// 10 ahead.
			first.nextCheckPoint = Obj ("CheckPoint_2", null, false);
			first.nextCheckPoint.tag = "direction";
			first.nextCheckPoint.transform.position = new Vector3 (20, 0, 20);
			first.nextCheckPoint.AddComponent<CheckPoint> ();
			Obj ("DirectionArrow", car).AddComponent<DirectionalArrowScript> ().damping = 5;
			GameObject billboard = Obj ("Billboard");
			billboard.AddComponent<Renderer> ().materials = new[] { new Material (), new Material () };
			billboard.AddComponent<BilBoardTextureChanger> ().images = new[] { new Texture (), new Texture () };
			Obj ("Barrier").AddComponent<ActiveStateToggler> ();
		}

		GameObject spot = Obj ("ParkingSpot");
		spot.transform.position = new Vector3 (0, 0, 30);
		// Both triggers carry DestinationCollisionDetection, and the example sends OnTriggerEnter
		// to each one.
		foreach (string name in new[] { "FrontCollider", "RearCollider" }) {
			GameObject trigger = Obj (name, spot);
			trigger.AddComponent<Collider> ();
			trigger.AddComponent<DestinationCollisionDetection> ();
		}
		GameObject wall = Obj ("Wall");
		wall.tag = "Crasher";
		wall.AddComponent<Collider> ();
		Obj ("Sun").AddComponent<Light> ().type = LightType.Directional;
		GameObject camera = Obj ("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		camera.AddComponent<FollowCamera> ().target = cameraTarget.transform;

		GameController game = Obj ("GameController").AddComponent<GameController> ();
		game.level = level;
		game.starTime_1 = 60;
		game.starTime_2 = 40;
		game.starTime_3 = 20;
		game.stars = new[] { new Texture (), new Texture (), new Texture (), new Texture () };
		// The end-of-mission controls, damage marks and in-level buttons start inactive. Only the
		// tap-to-start screen and its text, the video ad button and text, the pause button, and
		// the Level and Paused labels start shown.
		game.restartButton = Gui ("RestartButton", 0.3f, 0.2f, null, false);
		game.mainMenuButton = Gui ("MainMenuButton", 0.45f, 0.2f, null, false);
		game.nextLevelButton = Gui ("NextLevelButton", 0.6f, 0.2f, null, false);
		Gui ("VideoRewardAd_Button", 0.75f, 0.2f);
		Label ("VideoAdText");
		game.missionEndScreen = Gui ("MissionEndScreen", 0.25f, 0.1f, null, false);
		game.missionStars = Gui ("MissionStars", 0.37f, 0.6f, null, false);
		game.missionEndText = Label ("MissionEndText", null, false);
		// The end label already reads Complete; the example checks both its text and whether it is
		// active.
		game.missionEndText.text = "Complete";
		game.missionEndTime = Label ("MissionEndTime", null, false);
		// At (0, 0) with a zero inset, a tap on this screen lands on pixel (0, 0).
		game.tapToStartScreen = Gui ("TapToStartScreen", 0, 0);
		game.tapToStartText = Label ("TapToStartText");
		game.timeElapsed = Label ("TimeElapsed", null, false);
		game.damage_1 = Gui ("Damage_1", 0.3f, 0, null, false);
		game.damage_2 = Gui ("Damage_2", 0.35f, 0, null, false);
		game.damage_3 = Gui ("Damage_3", 0.4f, 0, null, false);
		game.restartOnScreenButton = Gui ("RestartOnScreenButton", 0, 0, null, false);
		game.changeCamera = Gui ("ChangeCameraButton", 0, 0, null, false);
		Label ("Level");
		Gui ("PauseButton", 0, 0);
		Label ("Paused");
	}

	/// <summary>
	/// Objects default to the root and active; an object made inactive here is skipped when Host
	/// awakens the new scene's objects.
	/// </summary>
	public static GameObject Obj (string name, GameObject parent = null, bool active = true)
	{
		GameObject o = new GameObject (name);
		o.transform.parent = parent == null ? null : parent.transform;
		o.SetActive (active);
		return o;
	}

	/// <summary>
	/// Every texture except Steering keeps a zero pixelInset, so its hit area for HitTest is the
	/// single point at its viewport position. Host.PointOn returns exactly that point, for example
	/// (1075.2, 21.6) for RacePaddle at 1280×720.
	/// </summary>
	static GUITexture Gui (string name, float x, float y, GameObject parent = null, bool active = true)
	{
		GUITexture texture = Obj (name, parent, active).AddComponent<GUITexture> ();
		texture.texture = new Texture ();
		texture.transform.localPosition = new Vector3 (x, y, 0);
		return texture;
	}

	/// <summary>
	/// A button is a GUI texture at the given spot with ButtonInput added.
	/// </summary>
	static GUITexture Button (string name, float x, float y, GameObject parent)
	{
		GUITexture texture = Gui (name, x, y, parent);
		texture.gameObject.AddComponent<ButtonInput> ();
		return texture;
	}

	static GUIText Label (string name, GameObject parent = null, bool active = true)
	{
		return Obj (name, parent, active).AddComponent<GUIText> ();
	}

	/// <summary>
	/// MainMenu and each CarScript level get their own Music object with an empty engine clip.
	/// </summary>
	static GameObject Music ()
	{
		GameObject music = Obj ("Music");
		music.AddComponent<AudioSource> ();
		music.AddComponent<MusicScript> ().car = new AudioClip ();
		return music;
	}

	/// <summary>
	/// Each level number becomes a child label whose Text shows that number, so LevelLabel_3 reads
	/// 3.
	/// </summary>
	static GameObject LevelScreen (GameObject panel, params int[] levels)
	{
		GameObject screen = Obj ("LevelScreen", panel, false);
		foreach (int level in levels) {
			GameObject label = Obj ("LevelLabel_" + level, screen);
			label.AddComponent<Text> ().text = level.ToString ();
			label.AddComponent<ChangeButtonColor> ();
		}
		return screen;
	}

	static Transform Vehicle (string name, GameObject stand, bool active)
	{
		GameObject vehicle = Obj (name, stand, active);
		vehicle.AddComponent<Renderer> ();
		vehicle.AddComponent<ChangeColor> ();
		return vehicle.transform;
	}

	/// <summary>
	/// Rear lights start off, as inactive children of the car.
	/// </summary>
	static GameObject RearLight (string name, GameObject car)
	{
		GameObject light = Obj (name, car, false);
		light.AddComponent<Light> ();
		return light;
	}
}
