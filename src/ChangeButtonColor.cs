using UnityEngine;
using UnityEngine.UI;

public class ChangeButtonColor : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// A label whose number is at most levelCompleted minus 1 turns green; default 2 makes only
		// level 1 green. The text must parse as an int or this throws.
		if (int.Parse (gameObject.GetComponent<Text> ().text) <= PlayerPrefs.GetInt ("levelCompleted", 2) - 1)
			gameObject.GetComponent<Text> ().color = Color.green;
		else
			gameObject.GetComponent<Text> ().color = Color.red;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
