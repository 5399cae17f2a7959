/*
 * Each frame, after the other updates, projects two marker transforms through a source camera into
 * screen space and turns them into a normalized viewport rectangle for the camera on this object.
 * The camera's orthographic size is scaled by that rectangle's height. Start must run before
 * LateUpdate, because it fills in the camera references that LateUpdate reads.
 */
using UnityEngine;

/// <summary>
/// Viewport camera allows you to distort a scene in the same way UIViewport distorts UI. The viewport can be
/// specified using two extremes. Usually top-left and bottom-right, but doesn't have to be, allowing the viewport
/// to rotate as well.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Camera whose viewport will be modified.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Top-left and bottom-right viewport extremes.
	/// </summary>

	public Transform topLeft, bottomRight;

	/// <summary>
	/// You can specify a different viewport size to be used when the game is running.
	/// </summary>

	public float fullSize = 1f;

	Camera mCam;

	/// <summary>
	/// Grab a camera on start, if one isn't specified.
	/// </summary>

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Recalculate the viewport rect and mimic the specified extremes.
	/// </summary>

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Example: on a 1000x500 screen with tl at (100,400) and br at (600,100), the rect is
			// x 0.1, y 0.2, width 0.5, height 0.6.
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			float screenSize = fullSize * rect.height;
			
			// Writes only on change, so an unchanged frame leaves the camera untouched.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != screenSize) mCam.orthographicSize = screenSize;
		}
	}
}
