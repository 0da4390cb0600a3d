// The start: plays the Unity player's part. It registers the scenes, loads scene 0 and plays one
// session on its own input, printing what happens; exit code 1 when the end screen is not reached.
using System;
using Assets.Scripts;
using UnityEngine;
using Object = UnityEngine.Object;

// Scenes must be registered first, since LoadFirstScene loads index 0 of the registered list,
// which is BootStrap.
Scenes.Register ();
Host.LoadFirstScene ();
// Run plays 0.02 s frames until the span is covered, so 0.5 s is about 25 frames.
Host.Run (0.5f);
Console.WriteLine ("> First launch: graphics choice shown: " + GameObject.Find ("Canvas_2").activeSelf);
// Only the first BootStrapLevel found is used, and the indexing throws if there is none.
Object.FindObjectsOfType<BootStrapLevel> () [0].SetLowGraphics ();
Host.Run (1.2f);
Console.WriteLine ("> Low graphics picked (" + PlayerPrefs.GetInt ("graphics") + "), loaded " + Application.loadedLevelName);
Host.Run (2.6f);
MenuScript menu = Object.FindObjectsOfType<MenuScript> () [0];
Console.WriteLine ("> Shutter up, main menu shown: " + menu.mainMenuPanel.activeSelf);
menu.EnableLevelMenu ();
menu.SetLevelId (1);
Host.Run (2.6f);
Console.WriteLine ("> Level 1 picked, loaded " + Application.loadedLevelName);
Host.Run (2.6f);
GameController game = Object.FindObjectsOfType<GameController> () [0];
Host.Tap (game.tapToStartScreen);
Console.WriteLine ("> Shutter up, tapped to start; HUD shown: " + GameObject.Find ("HUD").activeSelf);

// One finger holds the race paddle, the other turns the wheel a quarter clockwise.
Vector2 paddle = Host.PointOn (GameObject.Find ("RacePaddle").guiTexture);
Vector2 wheel = Host.PointOn (GameObject.Find ("Steering").guiTexture);
for (int i = 0; i <= 150; i++) {
	// The angle grows by 0.157 rad a frame for ten frames, reaching 1.57 rad (about 90°), then
	// holds. The finger circles 100 px from the wheel's centre and starts straight above it, which
	// is angle zero for rotatingGuiTexture.
	float turn = Math.Min (i, 10) * 0.157f;
	// Both fingers begin on frame 0, and rotatingGuiTexture only checks the first two touches for
	// a Began over the wheel, so it takes touch 1.
	Host.touches = new[] {
		new Touch { position = paddle, phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary },
		new Touch { position = new Vector2 (wheel.x + 100 * (float)Math.Sin (turn), wheel.y + 100 * (float)Math.Cos (turn)), phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved }
	};
	Host.Frame ();
}
CarControllerV1_8 car = GameObject.FindGameObjectWithTag ("Player").GetComponent<CarControllerV1_8> ();
Console.WriteLine ("> Driving " + game.timeElapsed.text + ": motor torque " + car.rearLeftWheel.motorTorque + ", steer angle " + car.frontLeftWheel.steerAngle);
// Lifting both fingers lets the wheel spring back to 0.
Host.touches = new Touch[0];
Host.Frame ();

// The car's two colliders enter the parking spot.
GameObject.Find ("FrontCollider").SendMessage ("OnTriggerEnter", GameObject.Find ("FrontCarCollider").GetComponent<Collider> ());
GameObject.Find ("RearCollider").SendMessage ("OnTriggerEnter", GameObject.Find ("RearCarCollider").GetComponent<Collider> ());
Host.Frame ();
bool ended = game.missionEndText.gameObject.activeSelf && game.missionEndText.text == "Complete";
// fetchStats gives null when nothing was saved, and the printout two lines down reads it directly.
GameStats saved = FileManager.getInstance ().fetchStats ();
Console.WriteLine ("> End screen: " + game.missionEndText.text + ", time " + game.missionEndTime.text + ", stars " + Communicator.GetInstance ().numberOfStars);
Console.WriteLine ("> levelCompleted " + PlayerPrefs.GetInt ("levelCompleted") + "; saved: level 1 stars " + saved.numberOfStars [1] + ", time " + saved.completionTime [1] + " s, total stars " + saved.totalNumberOfStars);
Host.Tap (game.nextLevelButton);
Host.Run (2.6f);
Console.WriteLine ("> Next pressed, loaded " + Application.loadedLevelName);
// Exit code 0 needs both the Complete end screen and Level2 loaded by the Next button.
return ended && Application.loadedLevelName == "Level2" ? 0 : 1;
