/*
 * Shows the GameManager BGM and SE flags on two toggle buttons and flips those flags when the
 * buttons are pressed. A true flag shows the "off" sprite and a false flag shows "on". Each time
 * the panel is enabled, the top10 collider is disabled when GameManager.top10 is 1.
 */
using UnityEngine;

public class Setting : MonoBehaviour {

	#region 変数
	[SerializeField] private UIButton bgm;
	[SerializeField] private UIButton se;

	[SerializeField] private BoxCollider top10;
	#endregion

	#region 関数
	void Start () {
		Debug.Log ("BGM ON");
		ChangeBGM (SingletonMonoBehaviourFast<GameManager>.Instance.getBgmFlag());
		ChangeSE (SingletonMonoBehaviourFast<GameManager>.Instance.getSeFlag());
	}

	void OnEnable()
	{
		if (SingletonMonoBehaviourFast<GameManager>.Instance.top10 == 1) {
			// Nothing here enables the collider again.
			top10.enabled = false;
		}
	}

	public void OnBgmButton(){
		// The value turnBgmFlag returns sets the sprite, so the button follows GameManager's flag.
		ChangeBGM (SingletonMonoBehaviourFast<GameManager>.Instance.turnBgmFlag());
	}

	public void OnSeButton(){
		ChangeSE (SingletonMonoBehaviourFast<GameManager>.Instance.turnSeFlag());
	}

	private void ChangeBGM(bool onoff){
		if (!onoff) {
			Debug.Log ("BGM ON");
			bgm.normalSprite = "on";
		} else
		{
			Debug.Log ("BGM OFF");
			bgm.normalSprite = "off";
		}
	}

	private void ChangeSE(bool onoff){
		if (!onoff) {
			Debug.Log ("SE ON");
			se.normalSprite = "on";
		} else
		{
			Debug.Log ("SE OFF");
			se.normalSprite = "off";
		}
	}


	#endregion
}
