using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game anew on the example's scenes, with its own save folder.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest ()
	{
		Host.Reset ();
		Host.persistentDataPath = Path.Combine (Path.GetTempPath (), "CarParkingTests", Guid.NewGuid ().ToString ());
		Communicator.instance = null;
		Scenes.Register ();
	}

	public void Dispose ()
	{
		if (Directory.Exists (Host.persistentDataPath))
			Directory.Delete (Host.persistentDataPath, true);
	}

	protected static T Find<T> () where T : Object
	{
		return Object.FindObjectsOfType<T> () [0];
	}

	protected static Communicator Stats { get { return Communicator.GetInstance (); } }

	// A later launch, up to the main menu with the shutter up.
	protected static MenuScript Menu ()
	{
		PlayerPrefs.SetInt ("isFirstTime", 1);
		Host.LoadFirstScene ();
		Host.Run (3.8f);
		return Find<MenuScript> ();
	}

	// A level picked in the menu, up to the tap that starts it.
	protected static GameController Play (int level)
	{
		Menu ().SetLevelId (level);
		Host.Run (5.2f);
		GameController game = Find<GameController> ();
		Host.Tap (game.tapToStartScreen);
		return game;
	}

	protected static void Park ()
	{
		Trigger ("FrontCollider", "FrontCarCollider");
		Trigger ("RearCollider", "RearCarCollider");
		Host.Frame ();
	}

	protected static void Trigger (string receiver, string collider)
	{
		GameObject.Find (receiver).SendMessage ("OnTriggerEnter", GameObject.Find (collider).GetComponent<Collider> ());
	}

	protected static void Crash ()
	{
		GameObject.FindGameObjectWithTag ("Player").SendMessage ("OnCollisionEnter", new Collision { collider = GameObject.Find ("Wall").GetComponent<Collider> () });
	}

	protected static Touch TouchOn (string name, TouchPhase phase, float dx = 0, float dy = 0)
	{
		Vector2 p = Host.PointOn (GameObject.Find (name).guiTexture);
		return new Touch { position = new Vector2 (p.x + dx, p.y + dy), phase = phase };
	}

	// Holds the race paddle and turns the steering wheel a quarter clockwise.
	protected static void DriveTurningRight (string pedal)
	{
		Host.touches = new[] { TouchOn (pedal, TouchPhase.Began), TouchOn ("Steering", TouchPhase.Began, 0, 100) };
		Host.Frame ();
		Host.touches = new[] { TouchOn (pedal, TouchPhase.Stationary), TouchOn ("Steering", TouchPhase.Moved, 100, 0) };
		Host.Run (0.06f);
	}
}
