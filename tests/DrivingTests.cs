/*
 * Checks the driving controls and the showroom and scenery scripts by playing the game on the
 * engine classes in stubs. Each test reaches a level or the menu through the GameTest helpers and
 * feeds touches, tilt and released keys through Host. It then advances time with Host.Frame or
 * Host.Run and reads wheel torques and angles, Stats, PlayerPrefs and transforms. Most touch
 * positions come from Host.PointOn over a named GUI texture, so they follow where that texture
 * sits on screen; the showroom test alone uses raw points.
 */
using UnityEngine;
using Xunit;

public class DrivingTests : GameTest
{
	[Fact]
	public void HudPaddlesAndWheelDriveTheCar ()
	{
		GameController game = Play (1);
		CarControllerV1_8 car = game.player.GetComponent<CarControllerV1_8> ();
		DriveTurningRight ("RacePaddle");
		Assert.Equal (400, car.rearLeftWheel.motorTorque);
		Assert.True (car.frontLeftWheel.steerAngle > 7 && car.frontRightWheel.steerAngle < 8);

		// Replacing the whole touch array lifts the paddle and the wheel as well, which is why
		// torque and steer angle both drop to 0 while the brake takes hold.
		Host.touches = new[] { TouchOn ("BrakePaddle", TouchPhase.Began) };
		Host.Run (0.06f);
		Assert.Equal (0, car.rearLeftWheel.motorTorque);
		Assert.Equal (0, car.frontLeftWheel.steerAngle);
		Assert.True (car.rearRightWheel.brakeTorque > 0);

		// Tapping the gear head also switches the camera to view 3, and the reverse run below
		// expects negative torque with the brake released.
		Host.Tap (GameObject.Find ("Gear_Head_1").guiTexture);
		Assert.True (car.reversing);
		Assert.Equal (3, Stats.currentCameraState);
		DriveTurningRight ("RacePaddle");
		Assert.Equal (-400, car.rearLeftWheel.motorTorque);
		Assert.Equal (0, car.rearRightWheel.brakeTorque);
	}

	[Fact]
	public void HandlingModesSteerAndAreSaved ()
	{
		GameController game = Play (1);
		VehicleControlsHUD hud = Find<VehicleControlsHUD> ();
		CarControllerV1_8 car = game.player.GetComponent<CarControllerV1_8> ();
		// Arrow mode is stored as 1 under the key spelled HandelingMode and hides the steering
		// wheel; a held left arrow then pushes steerInput below 0.
		hud.ArrowsHandelingMode ();
		Assert.Equal (1, PlayerPrefs.GetInt ("HandelingMode"));
		Assert.False (game.steering.activeSelf);
		Host.touches = new[] { TouchOn ("LeftArrow", TouchPhase.Began) };
		Host.Run (0.1f);
		Assert.True (car.steerInput < 0);

		// The touches are cleared so the arrows stop steering; a tilt of 0.5 on x held for a
		// second lifts steerInput above 0.7.
		hud.AccelerometerHandelingMode ();
		Host.touches = new Touch[0];
		Host.acceleration = new Vector3 (0.5f, 0, 0);
		Host.Run (1);
		Assert.True (car.steerInput > 0.7f);

		// GetKeyUp(KeyCode) lowercases the key name, so this "i" matches scripts that ask either
		// by string or by KeyCode.I.
		Host.keysUp.Add ("i");
		Host.Frame ();
		Assert.True (car.reversing);
	}

	[Fact]
	public void TheCockpitWheelFollowsTheSteering ()
	{
		Play (1);
		DriveTurningRight ("RacePaddle");
		Assert.Equal (270, GameObject.Find ("SteeringWheelModel").transform.localEulerAngles.z, 1);
	}

	[Fact]
	public void CarScriptPedalsGearAndWheel ()
	{
		// Progress 3 is what finishing level 1 saves (see LevelTests), so level 2 starts from that
		// state.
		PlayerPrefs.SetInt ("levelCompleted", 3);
		Play (2);
		CarScript car = Find<CarScript> ();
		DriveTurningRight ("Accelerator");
		// 600 / 4.3 is about 139.535, compared to three decimal places; in this car the front
		// wheels take the torque.
		Assert.Equal (600 / 4.3f, car.FrontLeftWheel.motorTorque, 3);
		Assert.Equal (7.5f, car.FrontRightWheel.steerAngle, 1);

		// At 20 along z a held brake gives an engine pitch of 1.1 and lights both rear lamps;
		// lifting it turns them off.
		car.rigidbody.velocity = new Vector3 (0, 0, 20);
		Host.touches = new[] { TouchOn ("Brake", TouchPhase.Began) };
		Host.Frame ();
		Assert.True (car.rearLightLeft.activeSelf && car.rearLightRight.activeSelf);
		Assert.Equal (0, car.RearLeftWheel.motorTorque);
		Assert.Equal (1.1f, car.audio.pitch, 2);
		Host.touches = new[] { TouchOn ("Brake", TouchPhase.Ended) };
		Host.Frame ();
		Assert.False (car.rearLightLeft.activeSelf);

		Texture forward = car.gearHead.texture;
		// Reverse swaps the gear head's texture with gearHeadReverse, so the old forward texture
		// ends up in that field.
		Host.Tap (car.gearHead);
		Assert.Equal (-1, car.currentGear);
		Assert.Equal (3, Stats.currentCameraState);
		Assert.NotSame (forward, car.gearHead.texture);
		Assert.Same (forward, car.gearHeadReverse);

		// The gear follows the engine speed.
		car.FrontLeftWheel.rpm = car.FrontRightWheel.rpm = 1000;
		Host.Frame ();
		Assert.Equal (1, car.CurrentGear);

		Park ();
		Assert.False (car.accelerator.gameObject.activeSelf || car.steering.activeSelf);
	}

	[Fact]
	public void CheckpointsLeadTheArrowToTheNext ()
	{
		PlayerPrefs.SetInt ("levelCompleted", 3);
		Play (2);
		// Only the front car collider clears a checkpoint: a wall leaves it, and checkpoint 2
		// survives the rear collider.
		Trigger ("CheckPoint_1", "Wall");
		Assert.NotNull (GameObject.Find ("CheckPoint_1"));
		Trigger ("CheckPoint_1", "FrontCarCollider");
		Assert.Null (GameObject.Find ("CheckPoint_1"));
		Host.Run (2);
		Assert.Equal (45, GameObject.Find ("DirectionArrow").transform.eulerAngles.y, 0);
		Trigger ("CheckPoint_2", "RearCarCollider");
		Assert.NotNull (GameObject.Find ("CheckPoint_2"));
	}

	[Fact]
	public void ShowroomTurnsTiltsAndColours ()
	{
		MenuScript menu = Menu ();
		Transform stand = GameObject.Find ("VehicleStand").transform;
		// A 100-pixel drag to the right leaves the stand at yaw 10.
		Host.touches = new[] { new Touch { position = new Vector2 (500, 300), phase = TouchPhase.Began } };
		Host.Frame ();
		Host.touches = new[] { new Touch { position = new Vector2 (600, 300), phase = TouchPhase.Moved } };
		Host.Frame ();
		Assert.Equal (10, stand.eulerAngles.y, 2);
		Host.touches = new[] { new Touch { position = new Vector2 (600, 300), phase = TouchPhase.Ended } };
		Host.Frame ();
		Host.touches = new Touch[0];
		// After release the stand keeps spinning past 20 degrees within a second and is still by
		// 0.2 s later.
		Host.Run (1);
		float spun = stand.eulerAngles.y;
		Assert.True (spun > 20);
		Host.Run (0.2f);
		Assert.Equal (spun, stand.eulerAngles.y, 2);

		Transform turntable = GameObject.Find ("Turntable").transform;
		float turned = turntable.eulerAngles.y;
		Host.Frame ();
		Assert.Equal (turned + 1, turntable.eulerAngles.y, 2);

		// A tilt of 0.5 right and 0.4 down held for 4 s settles the camera at local yaw 350, 10
		// degrees left of 0.
		Host.acceleration = new Vector3 (0.5f, -0.4f, 0);
		Host.Run (4);
		Assert.Equal (350, Camera.main.transform.localEulerAngles.y, 0);

		ChangeColor vehicle = menu.cameraPositions [0].GetComponent<ChangeColor> ();
		vehicle.SetRed (0.2f);
		Assert.Equal (0.2f, vehicle.GetComponent<Renderer> ().material.color.r);
		ChangeColor light = Find<Light> ().GetComponent<ChangeColor> ();
		light.SetBlue (0.5f);
		Assert.Equal (0.5f, light.GetComponent<Light> ().color.b);
		// The handler works with null event data, so it does not read its argument.
		light.OnPointerClick (null);
		Assert.NotEqual (Color.white, light.GetComponent<Light> ().color);
	}

	[Fact]
	public void SceneryPicksABillboardImageAndToggles ()
	{
		PlayerPrefs.SetInt ("levelCompleted", 3);
		Play (2);
		BilBoardTextureChanger billboard = Find<BilBoardTextureChanger> ();
		Assert.Contains (billboard.renderer.materials [1].GetTexture ("_MainTex"), billboard.images);
		ActiveStateToggler barrier = Find<ActiveStateToggler> ();
		// GameObject.Find skips inactive objects, so a null result shows the toggle hid the
		// barrier.
		barrier.ToggleActive ();
		Assert.Null (GameObject.Find ("Barrier"));
		barrier.ToggleActive ();
		Assert.NotNull (GameObject.Find ("Barrier"));
	}
}
