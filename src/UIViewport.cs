/*
 * Each frame, after updates, projects two marker transforms through a source camera. It then fits
 * this camera's viewport rect and orthographic size to the screen area between them.
 */
using UnityEngine;

/// <summary>
/// Helper class that makes it easy to set up a render texture camera viewport.
/// </summary>

[RequireComponent(typeof(Camera)), ExecuteInEditMode, AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
		// Falls back to the main camera when none is assigned.
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Converts screen pixels to 0–1 viewport units, with y starting at v1 because
			// bottomRight sits lower on screen. For example, on a 1000×500 screen with v0 at
			// (100,400) and v1 at (300,100), the rect is (0.1, 0.2, 0.2, 0.6).
			Rect rect = new Rect(v0.x / Screen.width, v1.y / Screen.height, (v1.x - v0.x) / Screen.width, (v0.y - v1.y) / Screen.height);
			// Scales fullSize by the rect's height fraction, so a height of 0.6 with fullSize 1
			// gives a size of 0.6.
			float size = fullSize * rect.height;

			// Writes each value only when it changed, which avoids reassigning it every frame.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
