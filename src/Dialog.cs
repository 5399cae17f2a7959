/*
 * Drives a single modal dialog panel. Each public entry ignores calls while the open animation
 * runs, hides any dialog already open, records which one to show in dName, sets its labels or
 * close-button layout, then calls ShowDialog. ShowDialog activates the child of frames whose name
 * equals the dName enum name and plays the animation. HideDialog deactivates that child and
 * restores the frame width, position and close button to their defaults. animationFlag and dName
 * are the shared state every entry checks.
 */
using UnityEngine;
using System.Collections;

public class Dialog : MonoBehaviour {
	
	/// <summary>
	/// Member names must match the child object names under frames, because ShowDialog and
	/// HideDialog look them up with ToString; Null means no dialog is open.
	/// </summary>
	private enum DialogName {
		Null,
		dState,
		dMessage,
		dBuyMessage,
		dLevelUP,
		dReview,
		dSetting,
		dSelect,
		dDaily,
		dCredit,
		dEERecommend,
		dLERecommend,
		dEnemyItem,
		dLifeItem,
		dUseItem,
		dScreenShot,
		dInput
	}
	
	private DialogName dName;
	
	[SerializeField]
	private bool animationFlag;
	
	//---------現在のダイアログ
	
	[SerializeField]
	private UISprite frameSp;
	[SerializeField]
	private Transform frames;
	[SerializeField]
	private GameObject blackBack;
	[SerializeField]
	private GameObject closeBtn;
	[SerializeField]
	private UISprite closeBtnSp;
	
	[SerializeField]
	private UILabel txtLabel;
	
	//--------アイテム
	
	[SerializeField]
	private int itemNum;
	[SerializeField]
	private UISprite bItem;
	[SerializeField]
	private UISprite aItem;
	[SerializeField]
	private UILabel tLabel;
	[SerializeField]
	private UILabel bLabel;
	[SerializeField]
	private UILabel aLabel;
	[SerializeField]
	private string[] titleText;
	[SerializeField]
	private string[] itemName;
	
	//--------ボーナス
	
	[SerializeField]
	private UISprite bonusItem;
	
	//--------スクリーンショット
	
	[SerializeField]
	private UITexture texture;
	
	//--------レベルアップ
	
	[SerializeField]
	private GameObject levelUPChara;
	
	//----------------------------------MESSAGE START
	
	public void BuySuccess () {
		if (animationFlag) {
			return;
		}
		// Closing the previous dialog first deactivates its child while dName still names it.
		if (dName != DialogName.Null) {
			HideDialog ();
		}
		dName = DialogName.dBuyMessage;
		// A close button x of 105 moves it off center on the narrow frame.
		ShowSmallDialog (105f);
	}
	
	public void BuyFailed () {
		if (animationFlag) {
			return;
		}
		if (dName != DialogName.Null) {
			HideDialog ();
		}
		txtLabel.text = "所持コインが足りません!";
		// Lifts the one-line message by 5 units; messages with more lines use larger offsets such
		// as 20 or 32.
		txtLabel.transform.localPositionY (5f);
		dName = DialogName.dMessage;
		ShowSmallDialog (0f);
	}
	
	public void GetItem (string message) {
		if (animationFlag) {
			return;
		}
		if (dName != DialogName.Null) {
			HideDialog ();
		}
		txtLabel.text = message;
		txtLabel.transform.localPositionY (5f);
		dName = DialogName.dMessage;
		ShowSmallDialog (0f);
	}
	
	public void NoItem () {
		if (animationFlag) {
			return;
		}
		if (dName != DialogName.Null) {
			HideDialog ();
		}
		txtLabel.text = "アイテムを所持していません!";
		txtLabel.transform.localPositionY (5f);
		dName = DialogName.dMessage;
		ShowSmallDialog (0f);
	}
	
	public void NotClear () {
		if (animationFlag) {
			return;
		}
		if (dName != DialogName.Null) {
			HideDialog ();
		}
		txtLabel.text = "このクエストは\nまだクリアしていません!";
		txtLabel.transform.localPositionY (5f);
		dName = DialogName.dMessage;
		ShowSmallDialog (0f);
	}
	
	public void Complete () {
		if (animationFlag) {
			return;
		}
		if (dName != DialogName.Null) {
			HideDialog ();
		}
		txtLabel.text = "シークレットミカちゃん\n▼解放条件▼\n★エンディングを見る\n★クエストを全てクリア\n★家具をコンプリート";
		txtLabel.transform.localPositionY (32);
		dName = DialogName.dMessage;
		ShowSmallDialog (0f);
	}
	
	public void StoryComplete () {
		if (animationFlag) {
			return;
		}
		if (dName != DialogName.Null) {
			HideDialog ();
		}
		txtLabel.text = "ゲームクリアおめでとう！\nシークレットミカちゃんの解放を目指そう♪\n▼解放条件▼\n★エンディングを見る（達成！）\n★クエストを全てクリア\n★家具をコンプリート";
		txtLabel.transform.localPositionY (5f);
		dName = DialogName.dMessage;
		// The two-argument overload places the close button at y -135, the default that HideDialog
		// restores, instead of -105.
		ShowSmallDialog (0f, -135);
	}
	
	public void UseItem () {
		if (animationFlag) {
			return;
		}
		if (dName != DialogName.Null) {
			HideDialog ();
		}
		// The close button is hidden for this dialog; HideDialog shows it again.
		closeBtn.SetActive (false);
		bItem.spriteName = itemName [itemNum];
		aItem.spriteName = itemName [itemNum];
		tLabel.text = titleText [itemNum];
		// bLabel is filled before useItem runs, so it shows the count before use, while aLabel
		// shows whatever useItem returns.
		bLabel.text = SingletonMonoBehaviourFast<GameManager>.Instance.getItem (itemNum) + "コ";
		aLabel.text = SingletonMonoBehaviourFast<GameManager>.Instance.useItem (itemNum) + "コ";
		dName = DialogName.dUseItem;
		ShowSmallDialog (0f);
	}
	
	public void EnemyRecoveryItem () {
		if (animationFlag) {
			return;
		}
		if (dName != DialogName.Null) {
			HideDialog ();
		}
		// An empty stock switches to the NoItem message instead of the item dialog.
		if (SingletonMonoBehaviourFast<GameManager>.Instance.getItem (0) == 0) {
			NoItem ();
		} else {
			itemNum = 0;
			dName = DialogName.dEnemyItem;
			closeBtn.transform.localPositionX (105f);
			ShowDialog ();
		}
	}
	
	public void LifeRecoveryItem () {
		if (animationFlag) {
			return;
		}
		if (dName != DialogName.Null) {
			HideDialog ();
		}
		if (SingletonMonoBehaviourFast<GameManager>.Instance.getItem (1) == 0) {
			NoItem ();
		} else {
			itemNum = 1;
			dName = DialogName.dLifeItem;
			closeBtn.transform.localPositionX (105f);
			ShowDialog ();
		}
	}
	
	public void EnemyEmptyRecommend () {
		if (animationFlag) {
			return;
		}
		if (dName != DialogName.Null) {
			HideDialog ();
		}
		dName = DialogName.dEERecommend;
		SingletonMonoBehaviourFast<GameManager>.Instance.AdfurikunInterCall (40, 0.75f);
		ShowDialog ();
	}
	
	public void LifeEmptyRecommend () {
		if (animationFlag) {
			return;
		}
		if (dName != DialogName.Null) {
			HideDialog ();
		}
		dName = DialogName.dLERecommend;
		ShowDialog ();
	}
	
	public void DailyBonus (int num) {
		if (animationFlag) {
			return;
		}
		if (dName != DialogName.Null) {
			HideDialog ();
		}
		dName = DialogName.dDaily;
		// For example, num 2 gives item_02; because the 0 is a fixed prefix, a two-digit num gives
		// three digits.
		bonusItem.spriteName = "item_0" + num;
		bonusItem.MakePixelPerfect ();
		ShowDialog ();
	}
	
	public void ShowState () {
		if (animationFlag) {
			return;
		}
		if (dName != DialogName.Null) {
			HideDialog ();
		}
		closeBtn.SetActive (false);
		dName = DialogName.dState;
		ShowDialog ();
	}
	
	public void ShowSettingDialog () {
		if (animationFlag) {
			return;
		}
		if (dName != DialogName.Null) {
			HideDialog ();
		}
		dName = DialogName.dSetting;
		ShowDialog ();
	}
	
	public void ShowInputDialog () {
		if (animationFlag) {
			return;
		}
		if (dName != DialogName.Null) {
			HideDialog ();
		}
		dName = DialogName.dInput;
		closeBtn.SetActive (false);
		ShowDialog ();
	}
	
	public void InputFailed () {
		if (animationFlag) {
			return;
		}
		if (dName != DialogName.Null) {
			HideDialog ();
		}
		txtLabel.text = "ご入力頂いた特典コードは\nご利用出来ません。\nお手数ですが再度特典コードを\nご確認の上ご入力下さい。";
		txtLabel.transform.localPositionY (20f);
		dName = DialogName.dMessage;
		ShowSmallDialog (0f);
	}
	
	public void ShowCreditDialog () {
		if (animationFlag) {
			return;
		}
		if (dName != DialogName.Null) {
			HideDialog ();
		}
		dName = DialogName.dCredit;
		ShowDialog ();
	}
	
	public void ShowSelect () {
		if (animationFlag) {
			return;
		}
		if (dName != DialogName.Null) {
			HideDialog ();
		}
		// Swaps the close button to the cancel sprite; HideDialog always puts close_bt back.
		closeBtn.GetComponent <UIButton> ().normalSprite = "cancel_bt";
		closeBtnSp.spriteName = "cancel_bt";
		dName = DialogName.dSelect;
		ShowDialog ();
	}
	
	public void ShowLevelUPDialog () {
		if (animationFlag) {
			return;
		}
		if (dName != DialogName.Null) {
			HideDialog ();
		}
		
		closeBtn.transform.localPositionX (180f);
		dName = DialogName.dLevelUP;
		ShowDialog ();
		SingletonMonoBehaviourFast<GameManager>.Instance.LevelSE ();
		// Sends the current level to ChangCharacter, which indexes the Character eye tables, so
		// the level must fit their range.
		levelUPChara.SendMessage ("ChangCharacter", SingletonMonoBehaviourFast<GameManager>.Instance.getLevel ());
	}
	
	public void ShowReviewDialog () {
		if (animationFlag) {
			return;
		}
		if (dName != DialogName.Null) {
			HideDialog ();
		}
		dName = DialogName.dReview;
		closeBtn.SetActive (false);
		ShowDialog ();
	}
	
	public void ShowScreenShotDialog () {
		if (animationFlag) {
			return;
		}
		if (dName != DialogName.Null) {
			HideDialog ();
		}
		closeBtn.transform.localPositionX (180f);
		dName = DialogName.dScreenShot;
		// This entry does not call ShowDialog itself; it only records dScreenShot and hands the
		// texture to ScreenShot, and HideDialog later clears texture.mainTexture.
		SingletonMonoBehaviourFast<GameManager>.Instance.ScreenShot (texture);
	}
	
	//-------------------------------- MESSAGE END

    //-------------------------------- DIALOG START
	private void ShowSmallDialog (float x) {
		// Narrows the frame to 650 and shifts it 25 to the right; HideDialog restores 768 and 0.
		frameSp.width = 650;
		frames.localPositionX (25f);
		closeBtn.transform.localPositionXY (x, -105f);
		ShowDialog ();
	}
	
	private void ShowSmallDialog (float x, float y) {
		frameSp.width = 650;
		frames.localPositionX (25f);
		closeBtn.transform.localPositionXY (x, y);
		ShowDialog ();
	}
	
	public void ShowDialog () {
		SingletonMonoBehaviourFast<GameManager>.Instance.DialogSE ();
		// Paired with TapIgnore(false) in HideDialog, so taps stay ignored while any dialog is
		// open.
		SingletonMonoBehaviourFast<GameManager>.Instance.TapIgnore (true);
		blackBack.SetActive (true);
		// Set before the coroutine starts, so the entry guards block calls on the same frame the
		// dialog opens.
		animationFlag = true;
		frames.gameObject.SetActive (true);
		// If dName is still Null, this looks for a child named Null, so callers must set dName
		// first.
		frames.FindChild (dName.ToString ()).gameObject.SetActive (true);
		StartCoroutine ("DialogAnimation");
	}
	
	private IEnumerator DialogAnimation () {
		GetComponent <Animation> ().Play ("DialogAnimation");
		// Polls once per frame until the Animation component stops playing, then clears
		// animationFlag.
		while (GetComponent <Animation> ().isPlaying) {
			yield return null;
		}
		animationFlag = false;
	}
	
	public void HideDialog () {
		// A HideDialog call during the opening animation does nothing.
		if (animationFlag) {
			return;
		}
		SingletonMonoBehaviourFast<GameManager>.Instance.TapIgnore (false);
		closeBtn.GetComponent <UIButton> ().normalSprite = "close_bt";
		closeBtnSp.spriteName = "close_bt";
		blackBack.SetActive (false);
		
		frames.gameObject.SetActive (false);
		frameSp.width = 768;
		// Must run before dName is reset below, since the child is found by the current name.
		frames.FindChild (dName.ToString ()).gameObject.SetActive (false);
		frames.localPositionX (0f);
		
		closeBtn.SetActive (true);
		closeBtn.transform.localPositionXY (0, -135);
		
		// Closing the level-up dialog advances the story through NextChapter.
		if (dName == DialogName.dLevelUP) {
			SingletonMonoBehaviourFast<GameManager>.Instance.NextChapter ();
		}
		texture.mainTexture = null;
		dName = DialogName.Null;
	}
	
	//-------------------------------- DIALOG END
}
