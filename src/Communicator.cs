using Assets.Scripts;
using UnityEngine;


public class Communicator {

	public static Communicator instance;

	public GameStats saveGame;

	//Store the Current Level
	public int level;
	//Store the Current Game State
	public int gameState;

	//store current buttons state
	public bool isFrontTriggered;
	public bool isRearTriggered;
	public bool tapTopStartPressed;

	//Determine If the game is paused or not..
	public bool isPaused;

	//Store the Current Car Velocity..
	public float carVelocity;

	public bool isCrashed;
	public int crashCount;

	//Store the Level Score
	public int numberOfStars;
	public int completionTime;

	public int currentCameraState;

	public bool playSkidSound;

	public bool rateWindowShown;

	public int lastCameraState;


	//Singleton...
	private Communicator() {
	}

	public static Communicator GetInstance() {

		if (instance == null) {
			instance = new Communicator ();
			// Loads only when the instance is first built, so saveGame reflects the file as of
			// first access.
			instance.LoadDataFromFile ();
		}
		return instance;
	}

	public void DestroyInstance(){
		// The next GetInstance builds a fresh object, resetting every field and reloading
		// saveGame.
		instance = null;
	}
	public void SaveDataToObject(){
		// A crashed run records nothing; failCount is raised by GameController.
		if (isCrashed)
			return;
		saveGame.numberOfStars [level] = Mathf.Max (saveGame.numberOfStars [level], numberOfStars);
		if (saveGame.completionTime [level] == 0 || completionTime < saveGame.completionTime [level])
			saveGame.completionTime [level] = completionTime;
		saveGame.levelStatus [level] = 1;
		saveGame.totalNumberOfStars = 0;
		foreach (int stars in saveGame.numberOfStars)
			saveGame.totalNumberOfStars += stars;
	}

	public void SaveDataToFile(){
		SaveDataToObject ();
		FileManager.getInstance ().InserToFile (saveGame);
	}

	public void LoadDataFromFile(){
		if (FileManager.getInstance ().fetchStats () == null) {
			// With no stored stats, defaults are written so later loads find data.
			saveGame = new GameStats ();
			FileManager.getInstance ().InserToFile (saveGame);
		} else {
			saveGame = FileManager.getInstance ().fetchStats ();
		}
	}
}
