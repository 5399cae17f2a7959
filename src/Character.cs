/*
 * Shows a character sprite with a blinking eye overlay. ChangCharacter picks the body and eye
 * sprites by number, and Wink reschedules itself with Invoke to alternate closed and open eyes
 * while the object is enabled.
 */
using UnityEngine;

public class Character : MonoBehaviour {
	[SerializeField]
	protected UISprite chara;
	[SerializeField]
	private UISprite eye;
	
	/// <summary>
	/// Both tables are indexed by character number, so the number must be 0 to 11; for example, 3
	/// gives eye_3 open and eye_2 closed.
	/// </summary>
	private int[] eyeType = {0, 1, 1, 3, 1, 5, 1, 7, 1, 1, 9, 1};
	private int[] closeEyeType = {0, 0, 0, 2, 0, 4, 0, 6, 0, 0, 8, 0};
	private string eyeName;
	private string closeEyeName;
	private bool winkFlag;
	private float winkTime;
	
	[SerializeField]
	private float size;
	
	void OnEnable () {
		Wink ();
	}
	
	protected virtual void OnDisable () {
		CancelInvoke ("Wink");
	}
	
	/// <summary>
	/// The eye stays closed for 0.25 s, then open for 2 to 4 s; calling CancelInvoke first keeps
	/// only one Wink call pending.
	/// </summary>
	private void Wink () {
		if (winkFlag == false) {
			eye.spriteName = closeEyeName;
			winkTime = 0.25f;
		} else {
			eye.spriteName = eyeName;
			winkTime = Random.Range (2f, 4f);
		}
		eye.MakePixelPerfect ();
		winkFlag = !winkFlag;
		
		CancelInvoke ("Wink");
		Invoke ("Wink", winkTime);
	}
	
	protected void ChangCharacter (int number) {
		chara.spriteName = "chara_" + number;
		chara.MakePixelPerfect ();
		chara.transform.setScaleXY (size);
		eyeName = "eye_" + eyeType [number];
		eye.spriteName = eyeName;
		eye.MakePixelPerfect ();
		closeEyeName = "eye_" + closeEyeType [number];
	}
}
