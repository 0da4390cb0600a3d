/*
 * Flips its GameObject's own active flag each time ToggleActive runs.
 */
using UnityEngine;

public class ActiveStateToggler : MonoBehaviour
{

		public void ToggleActive ()
		{
				gameObject.SetActive (!gameObject.activeSelf); 
		}
}
