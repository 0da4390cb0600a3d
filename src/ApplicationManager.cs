/*
 * Exposes one Quit method that asks Unity to close the application.
 */
using UnityEngine;

public class ApplicationManager : MonoBehaviour
{
		
		public void Quit (){
				Application.Quit ();
		}
}
