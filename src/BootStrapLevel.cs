/*
 * Runs once at startup: it sizes the pause menu and loading screen to the screen, keeps both alive
 * across scene loads, and then either shows a first-run setup canvas or goes straight to the main
 * menu. The first run is marked in PlayerPrefs under isFirstTime, so later launches skip canvas_2.
 * The graphics setters save a quality index and, like LoadMenuLevel, start LoadMenu. LoadMenu
 * raises the loadlevel flag that Update uses to slide the loading screen before MainMenu loads.
 */
using UnityEngine;
using System.Collections;

public class BootStrapLevel : MonoBehaviour {
		public GameObject loadingScreen;
		public GameObject canvas_1;
		public GameObject canvas_2;
		/// <summary>
		/// Set only by LoadMenu; once true, Update moves the loading screen on every frame.
		/// </summary>
		private bool loadlevel = false;
		public GameObject pauseMenu;
		public string[] translations;
		public GameObject adContent;
		


		void Awake() {
		}
		// Use this for initialization
		void Start () {
				DontDestroyOnLoad (loadingScreen);
				DontDestroyOnLoad (pauseMenu);


				// Needs pauseMenu to have at least seven children in this order: three small
				// textures, one full-screen texture and three text labels. At 1920x1080 each small
				// texture is 512x216 pixels and each font size is 96.
				pauseMenu.transform.GetChild (0).gameObject.guiTexture.pixelInset = new Rect (0, 0, Screen.width / 3.75f, Screen.height / 5f);
				pauseMenu.transform.GetChild (1).gameObject.guiTexture.pixelInset = new Rect (0, 0, Screen.width / 3.75f, Screen.height / 5f);
				pauseMenu.transform.GetChild (2).gameObject.guiTexture.pixelInset = new Rect (0, 0, Screen.width / 3.75f, Screen.height / 5f);
				pauseMenu.transform.GetChild (3).gameObject.guiTexture.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
				pauseMenu.transform.GetChild (4).gameObject.guiText.fontSize = Screen.width / 20;
				pauseMenu.transform.GetChild (5).gameObject.guiText.fontSize = Screen.width / 20;
				pauseMenu.transform.GetChild (6).gameObject.guiText.fontSize = Screen.width / 20;
				loadingScreen.guiTexture.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
				
				// A stored value other than 0 or 1 leaves the loading screen and canvases
				// untouched and loads nothing.
				if (PlayerPrefs.GetInt ("isFirstTime", 0) == 0) {
						
						loadingScreen.gameObject.SetActive (true);
						loadingScreen.transform.position = new Vector3 (0.0f, 1.0f, 900.0f);
						canvas_2.SetActive (true);

						PlayerPrefs.SetInt ("isFirstTime", 1);
						PlayerPrefs.SetInt ("graphics", 0);

						PlayerPrefs.Save ();
				} else if (PlayerPrefs.GetInt ("isFirstTime", 0) == 1) {
						loadingScreen.gameObject.SetActive (true);
						StartCoroutine (LoadMenu ());
				}
		}
	
		// Update is called once per frame
		void Update () {
				if (loadlevel) {
						// Moves at 1 unit per second toward y 0. From the first-run y of 1, this
						// takes one second, which matches the wait in LoadMenu.
						loadingScreen.transform.position = Vector3.MoveTowards (loadingScreen.transform.position, 
						                                                        new Vector3 (loadingScreen.transform.position.x, 
						             0.0f, loadingScreen.transform.position.z), 1.0f * Time.deltaTime);
				}
		}
		
		public void SetLowGraphics() {
				PlayerPrefs.SetInt ("graphics", 0);
				PlayerPrefs.Save ();
				StartCoroutine (LoadMenu ());
		}
		
		public void SetMediumGraphics() {
				PlayerPrefs.SetInt ("graphics", 1);
				PlayerPrefs.Save ();
				StartCoroutine (LoadMenu ());
		}
		
		public void SetHighGraphics() {
				PlayerPrefs.SetInt ("graphics", 2);
				PlayerPrefs.Save ();
				StartCoroutine (LoadMenu ());
		}
		
		public void LoadMenuLevel() {
				/// Changing Canvas 
				canvas_2.SetActive (false);
				StartCoroutine (LoadMenu ());
		}
		
		IEnumerator LoadMenu() {
				loadlevel = true;
				yield return new WaitForSeconds (1);
				// The pause menu was kept with DontDestroyOnLoad in Start, so it is still present
				// after MainMenu replaces this scene.
				pauseMenu.SetActive (true);
				Application.LoadLevel ("MainMenu");
		}
		
		public void CacheRewardVideoAd() {
				adContent.SendMessage ("CacheRewardedVideoAd");
		}
}
