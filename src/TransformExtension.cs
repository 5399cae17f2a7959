/*
 * Extension helpers that set or offset single parts of a Transform's world position, local
 * position, euler rotation or local scale. Each method copies the Vector3, edits the chosen parts
 * and assigns it back, because these properties return struct copies whose fields can't be set in
 * place.
 */
using UnityEngine;


public static class TransformExtension
{
	//--------------------------------------
	// position
	//--------------------------------------

	public static void positionX (this Transform transform, float x)
	{
		Vector3 vc = transform.position;
		vc.x = x;
		transform.position = vc;
	}

	public static void addPositionX (this Transform transform, float x)
	{
		// Offsets rather than replaces: x 2 with argument 3 becomes 5, and y and z are unchanged.
		Vector3 vc = transform.position;
		vc.x += x;
		transform.position = vc;
	}

	//--------------------------------------
	// local position
	//--------------------------------------

	public static void localPositionX (this Transform transform, float x)
	{
		// Relative to the parent; with no parent it matches setting the world x.
		Vector3 vc = transform.localPosition;
		vc.x = x;
		transform.localPosition = vc;
	}
	public static void addLocalPositionX (this Transform transform, float x)
	{
		Vector3 vc = transform.localPosition;
		vc.x += x;
		transform.localPosition = vc;
	}

	// y position

	public static void positionY (this Transform transform, float y)
	{
		Vector3 vc = transform.position;
		vc.y = y;
		transform.position = vc;
	}
	public static void addPositionY (this Transform transform, float y)
	{
		Vector3 vc = transform.position;
		vc.y += y;
		transform.position = vc;
	}

	// local y position

	public static void localPositionY (this Transform transform, float y)
	{
		Vector3 vc = transform.localPosition;
		vc.y = y;
		transform.localPosition = vc;
	}

	public static void addLocalPositionY (this Transform transform, float y)
	{
		Vector3 vc = transform.localPosition;
		vc.y += y;
		transform.localPosition = vc;
	}

	// effiect slow move

	public static void localLerpMoveY (this Transform transform, float y)
	{
		Vector3 vc = transform.localPosition;
		// Each call closes the fraction 10·deltaTime of the remaining gap, so repeated every frame
		// it eases toward y. At 60 fps the fraction is about 0.167, so going from 0 to 10 the
		// first step lands near 1.67. Lerp clamps the fraction at 1, so a frame longer than 0.1 s
		// snaps straight to y.
		vc.y = Mathf.Lerp (vc.y, y, 10 * Time.deltaTime);
		transform.localPosition = vc;
	}

	//--------------------------------------
	// set position
	//--------------------------------------

	// xy position

	public static void positionXY (this Transform transform, float x, float y)
	{
		// The current z is kept.
		Vector3 vc = transform.position;
		vc.x = x;
		vc.y = y;
		transform.position = vc;
	}

	public static void positionXY (this Transform transform, Vector3 vc)
	{
		// Only x and y are taken from vc; its z is ignored, and the transform keeps its own z.
		var p = transform.position;
		p.x = vc.x;
		p.y = vc.y;
		transform.position = p;
	}

	public static void addPositionXY (this Transform transform, float x, float y)
	{
		Vector3 vc = transform.position;
		vc.x += x;
		vc.y += y;
		transform.position = vc;
	}

	public static void addPositionXY (this Transform transform, Vector3 vc)
	{
		// Adds only the x and y of vc; z stays put.
		var p = transform.position;
		p.x += vc.x;
		p.y += vc.y;
		transform.position = p;
	}

	// local xy position

	public static void localPositionXY (this Transform transform, float x, float y)
	{
		Vector3 vc = transform.localPosition;
		vc.x = x;
		vc.y = y;
		transform.localPosition = vc;
	}
	
	public static void localPositionXY (this Transform transform, Vector3 vc)
	{
		var p = transform.localPosition;
		p.x = vc.x;
		p.y = vc.y;
		transform.localPosition = p;
	}

	public static void addLocalPositionXY (this Transform transform, float x, float y)
	{
		Vector3 vc = transform.localPosition;
		vc.x += x;
		vc.y += y;
		transform.localPosition = vc;
	}

	public static void addLocalPositionXY (this Transform transform, Vector3 vc)
	{
		var p = transform.localPosition;
		p.x += vc.x;
		p.y += vc.y;
		transform.localPosition = p;
	}

	// xyz position

	public static void positionXYZ (this Transform transform, float x, float y, float z)
	{
		Vector3 vc = transform.position;
		vc.x = x;
		vc.y = y;
		vc.z = z;
		transform.position = vc;
	}

	public static void localPositionXYZ (this Transform transform, float x, float y, float z)
	{
		Vector3 vc = transform.localPosition;
		vc.x = x;
		vc.y = y;
		vc.z = z;
		transform.localPosition = vc;
	}

	//--------------------------------------
	// rotation
	//--------------------------------------

	public static void turnRotateX (this Transform transform, bool turn)
	{
		// True sets the x euler angle to 180 and keeps y and z. False resets the whole rotation to
		// identity, clearing any y or z rotation as well.
		if (turn) {
			Vector3 vc = transform.eulerAngles;
			vc.x = 180;
			transform.eulerAngles = vc;
		} else {
			transform.rotation = Quaternion.identity;
		}
	}

	public static void turnRotateY (this Transform transform, bool turn)
	{
		// Same as turnRotateX but on y; false also clears any x or z rotation.
		if (turn) {
			Vector3 vc = transform.eulerAngles;
			vc.y = 180;
			transform.eulerAngles = vc;
		} else {
			transform.rotation = Quaternion.identity;
		}
	}

	//--------------------------------------
	// scale
	//--------------------------------------

	public static void setScaleX (this Transform transform, float scale)
	{
		// Changes local scale only; the world-size effect also depends on the parents' scales.
		Vector3 vc = transform.localScale;
		vc.x = scale;
		transform.localScale = vc;
	}

	public static void setScaleY (this Transform transform, float scale)
	{
		Vector3 vc = transform.localScale;
		vc.y = scale;
		transform.localScale = vc;
	}

	public static void setScaleXY (this Transform transform, float scale)
	{
		// Puts the same value on x and y and leaves z; TestCreator passes 1 to reset a clone's x
		// and y scale.
		Vector3 vc = transform.localScale;
		vc.x = scale;
		vc.y = scale;
		transform.localScale = vc;
	}
}
