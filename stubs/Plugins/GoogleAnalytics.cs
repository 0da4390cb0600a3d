// Stand-in for the analytics plug-in (no analytics service here): logs each screen it is given.
using UnityEngine;

namespace Analytics
{
	public class GoogleAnalytics : MonoBehaviour
	{
		public static GoogleAnalytics instance;

		void Awake ()
		{
			instance = this;
			DontDestroyOnLoad (gameObject);
		}

		public void LogScreen (string title)
		{
			Debug.Log ("Analytics screen: " + title);
		}
	}
}
