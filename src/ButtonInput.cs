/*
 * Sets isActive each frame to whether a held touch lies on this object's GUI texture, so other
 * scripts can read the texture as a pressed button. Only the first two touches are checked.
 */
using UnityEngine;

public class ButtonInput : MonoBehaviour 
{
	public bool isActive;

	private void Start () 
	{

	}

	private void Update () 
	{
		if(Input.touchCount > 1)
		{
			if(guiTexture.HitTest(Input.GetTouch(1).position))
			{
				// A second touch lifting this frame falls through to the first touch, so a finger
				// still held on the button keeps it active.
				if(Input.GetTouch(1).phase != TouchPhase.Ended)
				{
					isActive = true;
				}
				else
				{
					if(guiTexture.HitTest(Input.GetTouch(0).position))
					{
						if(Input.GetTouch(0).phase != TouchPhase.Ended)
						{
							isActive = true;
						}
						else
						{
							isActive = false;
						}
					}
					else
					{
						isActive = false;
					}
				}
			}
			else
			{
				if(guiTexture.HitTest(Input.GetTouch(0).position))
				{
					if(Input.GetTouch(0).phase != TouchPhase.Ended)
					{
						isActive = true;
					}
					else
					{
						isActive = false;
					}
				}
				else
				{
					isActive = false;
				}
			}
		}
		else if(Input.touchCount > 0)
		{
			if(guiTexture.HitTest(Input.GetTouch(0).position))
			{
				if(Input.GetTouch(0).phase != TouchPhase.Ended)
				{
					isActive = true;
				}
				else
				{
					isActive = false;
				}
			}
			else
			{
				isActive = false;
			}
		}
		else
		{
			isActive = false;
		}
	}
}
