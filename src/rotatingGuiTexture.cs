using UnityEngine;

/// <summary>
/// The on-screen steering wheel. angle is in degrees, clockwise positive, from -360 to 360.
/// </summary>
public class rotatingGuiTexture : MonoBehaviour {
	public float angle;
	// Index of the touch that holds the wheel, -1 when released.
	private int touchIndex = -1;
	private float lastTouchAngle;

	void Update () {
		if (touchIndex >= 0 && touchIndex < Input.touchCount && Input.GetTouch (touchIndex).phase != TouchPhase.Ended) {
			// The wheel turns as far as the finger turned around its centre.
			float touchAngle = TouchAngle (Input.GetTouch (touchIndex).position);
			angle = Mathf.Clamp (angle + Mathf.DeltaAngle (lastTouchAngle, touchAngle), -360, 360);
			lastTouchAngle = touchAngle;
			return;
		}
		// Released: the wheel springs back, and one of the first two touches may grab it again.
		touchIndex = -1;
		angle = 0;
		for (int i = 0; i < Input.touchCount && i < 2; i++) {
			if (Input.GetTouch (i).phase == TouchPhase.Began && guiTexture.HitTest (Input.GetTouch (i).position)) {
				touchIndex = i;
				lastTouchAngle = TouchAngle (Input.GetTouch (i).position);
			}
		}
	}

	// Clockwise from straight up, around the texture's centre.
	float TouchAngle (Vector2 point) {
		float centreX = transform.position.x * Screen.width + guiTexture.pixelInset.x + guiTexture.pixelInset.width / 2;
		float centreY = transform.position.y * Screen.height + guiTexture.pixelInset.y + guiTexture.pixelInset.height / 2;
		return Mathf.Atan2 (point.x - centreX, point.y - centreY) * Mathf.Rad2Deg;
	}
}
