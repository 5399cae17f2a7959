// Stand-in for the NGUI kit's controls, animations, tweens and NGUITools: they hold what the code sets;
// UICenterOnChild.CenterOn is the start's way to drag a page to the centre.
using System;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	string spriteName;
	// The sprite the button shows (on the UISprite of its own object, if it has one).
	public string normalSprite { get { return spriteName; } set { spriteName = value; OnEnabled(); } }
	// Back to its enabled look: shows its normal sprite.
	public void OnEnabled() { UISprite s = GetComponent<UISprite>(); if (s) s.spriteName = spriteName; }
}

public class UIInput : MonoBehaviour { public string value = ""; }

public class UICamera : MonoBehaviour { }

public class UIScrollBar : MonoBehaviour { public float value; }

public class UICenterOnChild : MonoBehaviour
{
	public Action onFinished;
	public GameObject centeredObject { get; private set; }
	public void CenterOn(Transform target) { centeredObject = target.gameObject; if (onFinished != null) onFinished(); }
}

public class UISpriteAnimation : MonoBehaviour
{
	public string namePrefix = "";
	// Running again, it shows its first frame (namePrefix + "1") on the UISprite of its own object.
	void OnEnable() { UISprite s = GetComponent<UISprite>(); if (s && namePrefix != "") s.spriteName = namePrefix + "1"; }
}

public class UI2DSpriteAnimation : MonoBehaviour
{
	public Sprite[] frames;
	public int framesPerSecond = 30;
}

public class TweenPosition : MonoBehaviour { public void ResetToBeginning() { } }

public class TweenRotation : MonoBehaviour { public void ResetToBeginning() { } }

public static class NGUITools
{
	// Both bounds included.
	public static int RandomRange(int min, int max) { return UnityEngine.Random.Range(min, max + 1); }
}
