/*
 * Switches between the sub screens kept as children of screens. Each child is looked up by its
 * ScreenName, and a loading transition runs on entry from home and on exit. sName holds the screen
 * that is open, and Null means none is. Screens are changed directly while one is already open.
 * Titles come from the enum's numeric value.
 */
using UnityEngine;


public class SubUI : MonoBehaviour
{
	#region 変数
	/// <summary>
	/// Member names must match the child object names under screens, because FindChild uses
	/// ToString.
	/// </summary>
	enum ScreenName{
		Null,
		Book,
		Story,
		Shop,
		Quest
	}
	[SerializeField] private ScreenName sName;
	[SerializeField] private Transform screens;
	[SerializeField] private GameObject background ;
	[SerializeField] private GameObject anchorL;
	[SerializeField] private UISprite mainTitle;
	[SerializeField] private UISprite subTitle;

	#endregion

	#region 関数
	//本画面へ
	public void ShowBookScreen () {
		ChangeSubScreenUI (ScreenName.Book);
	}

	//ストーリー画面へ
	public void ShowStoryScreen () {
		ChangeSubScreenUI (ScreenName.Story);
	}
 
	//ショップ画面へ
	public void ShowShopScreen () {
		ChangeSubScreenUI (ScreenName.Shop);
	}
 
	//クエスト選択画面へ
	public void ShowQuestScreen () {
		ChangeSubScreenUI (ScreenName.Quest);
	}


	//着替え画面へ
	public void ShowMakeOver(){
		// Makeover is shown and hidden apart from sName, so it can sit on top of any screen.
		screens.FindChild ("Makeover").gameObject.SetActive (true);
	}

	public void HideMakeOver(){
		screens.FindChild ("Makeover").gameObject.SetActive (false);
	}

	private void ChangeSubScreenUI(ScreenName screen){

		// Choosing the screen that is already open does nothing.
		if (sName == screen) {
			return;
		}
		// Coming from home, sName is set before loading, so ShowSubScreen knows which screen to
		// open once loading finishes.
		if (sName == ScreenName.Null) {
			sName = screen;
			SingletonMonoBehaviourFast<GameManager>.Instance.HideAdfuriBannerLeft();
			SingletonMonoBehaviourFast<GameManager>.Instance.Home.ShowSubUI ();
			SingletonMonoBehaviourFast<GameManager>.Instance.LoadingStartAuto (new GameManager.OnStartFinish (ShowSubScreen));
		}else{
			// Between sub screens there is no loading step. The old child is hidden, and the new
			// one is shown at once.
			screens.FindChild(sName.ToString()).gameObject.SetActive(false);
			sName = screen;
			ShowSubScreen();
		}

	}

	private void ShowSubScreen(){
		SingletonMonoBehaviourFast<GameManager>.Instance.AdfurikunInterCall (20);
		SingletonMonoBehaviourFast<GameManager>.Instance.ChangeBGM (GameManager.PlayAudio.menu);
		SingletonMonoBehaviourFast<GameManager>.Instance.HideAdfuriBannerLeft();
		// The enum value picks the title. For example, Book is 1, giving "pagetitle_tx01a" and
		// "pagetitle_tx01b", and Quest is 4, giving "pagetitle_tx04a" and "pagetitle_tx04b".
		mainTitle.spriteName = string.Format("pagetitle_tx0{0:d}a", (int)sName);
		subTitle.spriteName = string.Format("pagetitle_tx0{0:d}b", (int)sName);
		anchorL.SetActive (true);
		background.SetActive (true);
		mainTitle.MakePixelPerfect ();
		subTitle.MakePixelPerfect ();
		screens.FindChild (sName.ToString ()).gameObject.SetActive (true);

	}

	public void HideSubScreen(){
		// Closing runs behind the loading transition, and HideSubLoadingStart is its callback.
		SingletonMonoBehaviourFast<GameManager>.Instance.LoadingStartAuto (new GameManager.OnStartFinish (HideSubLoadingStart));
	}

	public void HideSubLoadingStart(){
		SingletonMonoBehaviourFast<GameManager>.Instance.ChangeBGM (GameManager.PlayAudio.home);

		SingletonMonoBehaviourFast<GameManager>.Instance.ShowAdfuriBannerLeft();
		anchorL.SetActive (false);
		background.SetActive (false);
		// The check skips the child lookup when no screen is open, because a Null child name would
		// not be found.
		if (sName != ScreenName.Null) {
			screens.FindChild (sName.ToString ()).gameObject.SetActive (false);
			sName = ScreenName.Null;
		}
	}
	#endregion
}
