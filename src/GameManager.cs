/*
 * Coordinates a Unity game's shared state and flow. Awake starts the push, purchase and ad
 * services, loads all saved progress from PlayerPrefs and applies the audio mute settings. Start
 * then runs the splash and hands off to either the tutorial scenario or the home screen. Public
 * methods switch between the home, play and result screens along with their banners and background
 * music, and they add experience, coins, items and play counts while checking quest tiers against
 * the thresholds in questCount. Decoration choices fill decoParams, which the get* methods combine
 * with owned items to derive gameplay values, and progress is written to PlayerPrefs as it changes
 * and again on pause and quit.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;
using System.Text;
using System.Collections.Generic;
using Kayac.Lobi.SDK;

public class GameManager : SingletonMonoBehaviourFast<GameManager> {

	/// <summary>
	/// Passed to GrowthPush.Initialize in Awake together with applicationId, debug, environment and
	/// senderId.
	/// </summary>
	public string secret = "secret";
	public bool debug = true;
	public GrowthPush.Environment environment = GrowthPush.Environment.Development;
	public string senderId = "senderId";

	/// <summary>
	/// When set, Start skips the splash coroutine, and SplashEnd forces the tutorial off and raises
	/// level 0 to 1.
	/// </summary>
	[SerializeField] private bool debugFlag = false;

	[SerializeField] private AudioSource audioBGM;
	[SerializeField] private AudioSource audioSE;
	[SerializeField] private AudioClip[] aClipBGM;
	[SerializeField] private AudioClip splashSE;
	[SerializeField] private AudioClip encountSE;
	[SerializeField] private AudioClip coinSE;
	[SerializeField] private AudioClip winSE;
	[SerializeField] private AudioClip dialogSE;
	[SerializeField] private AudioClip lvGaugeSE;
	[SerializeField] private AudioClip buttonSE;
	[SerializeField] private AudioClip nextTalkSE;
	[SerializeField] private AudioClip animalSE;
	[SerializeField] private AudioClip damageSE;
	[SerializeField] private AudioClip pieSE;
	[SerializeField] private AudioClip feverSE;
	[SerializeField] private AudioClip clearSE;
	[SerializeField] private AudioClip gameStartSE;
	[SerializeField] private AudioClip gameOverSE;
	[SerializeField] private AudioClip levelSE;
	[SerializeField] private AudioClip strikeSE;

	public enum PlayAudio
	{
		story,
		home,
		menu,
		game,
		result,
		stop
	}
	/// <summary>
	/// Tracks which background track is current so ChangeBGM can skip requests for the same one; it
	/// starts at stop, so a first ChangeBGM(stop) does nothing.
	/// </summary>
	[SerializeField] private PlayAudio playAudio = PlayAudio.stop;

	public float TopY;
	public float BottomY;
	/// <summary>
	/// Filled in Start from the two anchor objects, each inset by 0.2 world units toward the
	/// centre.
	/// </summary>
	[HideInInspector] public float LeftX;
	[HideInInspector] public float RightX;

	public bool tutorialFlag;
	public bool InReFlag;
	/// <summary>
	/// Derived from ignoreCount by TapIgnore; true while any caller still holds a tap block.
	/// </summary>
	[HideInInspector] public bool tapIgnore;
	[HideInInspector] public bool dailyBonusFlag;
	[HideInInspector] public bool purcharseFlag;
	[HideInInspector] public bool adDeleteFlag;
	[HideInInspector] public bool reviewFlag;
	[SerializeField] public bool messageFlag;
	[SerializeField] private int ignoreCount;

	[SerializeField] public HomePart Home;
	[SerializeField] public PlayPart Play;
	[SerializeField] private Result ResultDialog;
	[SerializeField] private Quest quest;
	[SerializeField] public GameObject scenario;
	[SerializeField] public GameObject splash;
	[SerializeField] private GameObject homeChara;
	[SerializeField] private GameObject clearIcon;
	[SerializeField] public Dialog dialog;
	[SerializeField] private ScreenShot screenShot;
	[SerializeField] private Loading load;

	//コールバック
	public delegate void OnStartFinish();
	public delegate void OnEndFinish();
	public delegate void OnItemCount();
	/// <summary>
	/// Each slot holds one pending callback: a second Loading* call before the animation finishes
	/// replaces the earlier callback, which then never runs.
	/// </summary>
	public OnStartFinish onStartFinish = null;
	public OnEndFinish onEndFinish = null;
	public OnItemCount onItemCount = null;

	/// <summary>
	/// Indexed by character number; GetPlayerPrefs loads slots 1 to 11, and addPlayCount and
	/// addGoalCount use the current chara as the index.
	/// </summary>
	private int[] pcount = new int[12];
	private int[] gcount = new int[12];
	private string loginDay;
	private int loginCount;
	private int totalPlay;
	private int totalGoal;
	private int easyGoal; 
	private int normalGoal;
	private int hardGoal;
	private int kEnemyHome;
	private int kEnemyPlay;
	private int gameOver;
	[HideInInspector] public int top10;

	[HideInInspector] public int exp;
	[HideInInspector] public int chara;
	[HideInInspector] public int coin;
	[HideInInspector] public int gameMode;
	/// <summary>
	/// Filled by GetPlayerPrefs for types 1 to 11 as five-slot arrays, where 1 means owned; slot 0
	/// is always 1 and is not counted in decoCount.
	/// </summary>
	private int[][] myDecos = new int[12][];
	private int[] useDecos = new int[12];
	private int decoCount;
	private int level;
	private int wallColor;
	private int wallPhoto;
	/// <summary>
	/// Per quest, the index of the next unreached tier in questCount; nextQuest advances it, and
	/// once it equals the tier count ClearJudge stops reporting that quest.
	/// </summary>
	private int[] questAchive = new int[18];
	/// <summary>
	/// Ascending thresholds for each quest tier, indexed by quest number and then by questAchive;
	/// for example, quest 1 with achieve 1 clears once kEnemyHome reaches 200.
	/// </summary>
	public int[][] questCount = new int[][]
	{
		new int[]{1,2,3,4,5,6,7},
		new int[]{100,200,500,1000,3000},
		new int[]{20,50,100},
		new int[]{1,5,10},
		new int[]{1,5,10},
		new int[]{1,5,10},
		new int[]{1,5,10},
		new int[]{1,5,10},
		new int[]{1,5,10},
		new int[]{1,5,10},
		new int[]{1,5,10},
		new int[]{1,5,10},
		new int[]{1,5,10},
		new int[]{20,40,60,80,100},
		new int[]{20,40,60,80,100},
		new int[]{1,10,50},
		new int[]{10,100,500},
		new int[]{3,5,10},
	};
	/// <summary>
	/// Current bonus value for each decoration type, copied from decoParamData by changeUseDeco and
	/// read by getMaxEnemy, getDropCoins and the other bonus getters.
	/// </summary>
	private int[] decoParams = new int[12];
	private int[][] decoParamData = new int[][]
	{
		new int[]{0},
		new int[]{0,1,1,1,1},
		new int[]{0,20,20,20,20},
		new int[]{0,1,1,1,1},
		new int[]{0,2,2,2,2},
		new int[]{0,20,20,40,40},
		new int[]{1,2,2,2,2},
		new int[]{0,1,1,1,1},
		new int[]{0,20,20,20,20},
		new int[]{0,50,50,100,100},
		new int[]{0,1,1,1,1},
		new int[]{0,1,1,1,1},
	};
	/// <summary>
	/// Maps a decoration type to the decoParamText entry that describes its bonus; for example,
	/// type 4 uses entry 6.
	/// </summary>
	private int[] decoParamType = 
		new int[]{ 0, 1, 3, 2, 6, 7, 5, 1, 7, 8, 1, 2};
	private string[] decoParamText = new string[]
	{
		"家具を設置しておりませんぞ",
		"親衛隊が{0}人多くあらわれるよ",
		"敵の落とすハートが{0}個増えるよ",
		"ゲームでの獲得ハート+{0}枚ボーナス",
		"敵の出現時間が{0}秒減るよ",
		"ゲームで敵を踏んづけた時のハートが{0}枚になるよ",
		"体力の回復時間が{0}分減るよ",
		"ゲームでの獲得コイン+{0}枚ボーナス",
		"ゲームで獲得したハート{0}%アップ",
	};
	/// <summary>
	/// Item stock counts. PurchaseCheck syncs 0 and 1 with the purchase service's watch and life
	/// counts, while 2 to 4 mirror fever purchases and 5 marks ad removal.
	/// </summary>
	private int[] items = new int[6];
	[HideInInspector] public string[] cTexts;

	/// <summary>
	/// Stored as 1 for sound on and 0 for off, so getBgmFlag and getSeFlag return true when the
	/// source should be muted.
	/// </summary>
	private int bgmFlag;
	private int seFlag;

	[SerializeField] private int[] LVUPEXP;

	//ローカル保存記録
	[SerializeField] private string timeStamp;

	private static AndroidJavaObject m_plugin = null;
	private AppCCloud appCCloud;

	[SerializeField] private GameObject metaps;
	[SerializeField] public AdfurikunUtility adfuri;
	public int applicationId;


	/// <summary>
	/// The order in Awake matters: GetPlayerPrefs must run before the mute flags are read, because
	/// it loads bgmFlag and seFlag, and before Start, which relies on tutorialFlag and level.
	/// </summary>
	protected override void Awake() {
		base.Awake ();

		Debug.Log("SceneManager : Awake");

		GrowthPush.Initialize(
			applicationId,
			secret,
			environment,
			debug,
			senderId
			);
		GrowthPush.TrackEvent("Launch");
		GrowthPush.SetDeviceTags();
		GrowthPush.ClearBadge();

		appCCloud = new AppCCloud()
			.SetMK_iOS("YOUR_APPC_MEDIA_KEY")
				.On (AppCCloud.API.Purchase)
				.Start ();

		GetPlayerPrefs ();
		
		Application.targetFrameRate = 60;

		audioBGM.mute = getBgmFlag();
		audioSE.mute = getSeFlag();

		cTexts = new string[]
		{
			"18歳の女子大生\n大好きなシンゴくんのために\n今日も駆け回る",
			"シンゴくんがよく行く喫茶店で\nアルバイトを始めた\nなかなか来てくれないのが悩みの種",
			"シンゴくんを驚かすために\nキツネの妖怪に化けてみた\n耳が気に入っている様子",
			"ゾンビに変身したミカちゃん\n今度こそシンゴくんを驚かすため\nやる気に満ちている",
			"中華街でバイトを始めたミカちゃん\n看板娘として人気になりつつある",
			"シンゴくんの家を盗撮するため\n工事現場に潜り込んだ\n日焼けは努力の証",
			"趣味でサバゲーを始めたミカちゃん\nメキメキと実力を上げつつある\n",
			"意外に気に入っている様子\nミカちゃんにはJKの妹がいる",
			"ナース服は通販で買った\nワンサイズ小さいものを買ってしまい\n結構ピチピチ",
			"思わぬ敵の出現で\n周りが見えなくなっている\nミカちゃんの愛は届くのか・・・",
			"全ての家具を買ったミカに\nおばあさんからのプレゼント\nシンゴくんの使用済み"
		};

	}

	private void Start() {
		// The anchors are found by fixed child paths, so renaming them in the hierarchy makes Find
		// return null and throws here.
		Transform parent = transform.FindChild("Home/Physics2D");
		LeftX = parent.FindChild("Anchor(Left)/Physics2D").position.x + 0.2f;
		RightX = parent.FindChild("Anchor(Right)/Physics2D").position.x - 0.2f;
		if (debugFlag) {
			SplashEnd ();
			return;
		}
		StartCoroutine ("SplashStart");
	}

	public void ShowAdfuriBannerLeft(){
		// InReFlag mode shows only slot 1, while normal mode shows both side slots 1 and 2; either
		// way nothing is shown after ad removal.
		if(InReFlag && !adDeleteFlag){
			adfuri.showCustomSizeAd(1);
			return;
		}
		if (adDeleteFlag) {
			return;
		}
		adfuri.showCustomSizeAd (1);
		adfuri.showCustomSizeAd (2);
	}

	public void HideAdfuriBannerLeft(){
		if(InReFlag && !adDeleteFlag){
			adfuri.hideCustomSizeAd(1);
			return;
		}
		if (adDeleteFlag) {
			return;
		}
		adfuri.hideCustomSizeAd (1);
		adfuri.hideCustomSizeAd (2);
	}

	public void ShowAdfuriBannerCenter(){
		if(InReFlag && !adDeleteFlag){
			adfuri.showCustomSizeAd (0);
			return;
		}
		if (adDeleteFlag) {
			return;
		}
		adfuri.showCustomSizeAd (0);
	}

	public void HideAdfuriBannerCenter(){
		if(InReFlag && !adDeleteFlag){
			adfuri.hideCustomSizeAd(0);
			return;
		}
		if (adDeleteFlag) {
			return;
		}
		adfuri.hideCustomSizeAd (0);
	}

	/// <summary>
	/// Sets the flag first so later Show calls return early, then hides all three custom-size
	/// slots.
	/// </summary>
	public void AdfuriDelete(){
		adDeleteFlag = true;
		adfuri.hideCustomSizeAd (0);
		adfuri.hideCustomSizeAd (1);
		adfuri.hideCustomSizeAd (2);
	}

	public void InitAds(){
		// Registers the banners only while the ad-removal item (index 5) is not owned.
		if (items [5] == 0) {
			adfuri.addCustomCenter ("YOUR_ADFURIKUN_APP_ID_1", false);
			adfuri.addCustomSizeAd ("YOUR_ADFURIKUN_APP_ID_1", AdfurikunUtility.AdSize.Rect, true);
			adfuri.addCustomSizeAd ("YOUR_ADFURIKUN_APP_ID_2", AdfurikunUtility.AdSize.Leaderboard, true);
		}
	}

	private IEnumerator SplashStart(){
		yield return new WaitForSeconds (1f);
		SplashSE ();
		// The loading animation's start callback drives SplashEnd, so the splash is destroyed only
		// after the loading screen covers it.
		LoadingStartAuto (new OnStartFinish (SplashEnd));
	}

	private void SplashEnd(){
		Destroy (splash);
		splash = null;
		if (debugFlag) {
			tutorialFlag = false;
			// Only a fresh save at level 0 is raised, so debug runs reach the home screen at level
			// 1 or above.
			if (level == 0){
				nextLevel();
			}
			HomePartStart();
		} else if (tutorialFlag) {
			ChangeBGM(PlayAudio.story);
			LoadingEnd ();
			// Called while tutorialFlag is true, so nextLevel raises the level in memory only;
			// TutorialEnd later saves it.
			nextLevel ();
			ScenarioMessage("ChapterStart");
		} else {
			HomePartStart ();
		}
		// Pushes the local watch and life counts to the purchase service before PurchaseCheck
		// reads them back from it.
		appCCloud.Purchase.SetItemCount ("watch", items[0]);
		appCCloud.Purchase.SetItemCount ("life", items[1]);
		PurchaseCheck ();
	}

	public void TutorialEnd(){
		TapIgnore (false);
		tutorialFlag = false;
		// Writing PrefsTutorial as 1 makes GetPlayerPrefs load tutorialFlag as false on later
		// launches.
		PlayerPrefs.SetInt ("PrefsTutorial", 1);
		PlayerPrefs.SetInt ("PrefsLevel", level);
		PlayerPrefs.Save ();
	}


	public void HomePartStart(){
		ShowAdfuriBannerLeft();
		ChangeBGM ( PlayAudio.home);
		Home.gameObject.SetActive (true);
		if (!tutorialFlag) {
			// Quest checks are skipped during the tutorial, when the counters are not yet
			// meaningful.
			SingletonMonoBehaviourFast<GameManager>.Instance.HomeAchive ();
		}
	}

	public void GamePartStart(){
		ShowAdfuriBannerCenter ();
		Play.gameObject.SetActive (true);
	}

	public void BackHome(){
		Play.gameObject.SetActive (false);
		Home.gameObject.SetActive (true);
		ChangeBGM ( PlayAudio.home);
		Home.HideSubUI ();
		Home.CheckTimer ();
		ShowAdfuriBannerLeft();
	}

	public void ShowResult(bool clearFlag){
		HideAdfuriBannerCenter ();

		// Counters are updated before the ranking submissions so the values sent already include
		// this game.
		addPlayCount ();
		ChangeBGM ( PlayAudio.result);

		// When the ranking service is not ready, the counts are still updated locally and only the
		// submissions are skipped.
		if (LobiCoreBridge.IsReady ()) {
			if (clearFlag) {
				addGoalCount ();
				LobiRankingAPIBridge.SendRanking(
					name,
					"SendRankingCallback",
					"easyclearcount",
					easyGoal
					);
				LobiRankingAPIBridge.SendRanking(
					name,
					"SendRankingCallback",
					"clearcount",
					normalGoal
					);
				LobiRankingAPIBridge.SendRanking(
					name,
					"SendRankingCallback",
					"hardclearcount",
					hardGoal
					);
			} else {
				addGameOverCount ();
			}
			LobiRankingAPIBridge.SendRanking(
				name,
				"SendRankingCallback",
				"playknock",
				kEnemyPlay
				);
		} else {
			if(clearFlag){
				addGoalCount();
			} else {
				addGameOverCount ();
			}
		}

		

		ResultDialog.ShowResult (clearFlag);

		Home.gameObject.SetActive (true);
		Play.gameObject.SetActive (false);
	}

	public void CloseResult(){
		ShowAdfuriBannerLeft();
		ChangeBGM ( PlayAudio.home);
		ResultDialog.gameObject.SetActive (false);
		if (tutorialFlag) {
			SingletonMonoBehaviourFast<GameManager>.Instance.scenario.SetActive (true);
			// During the tutorial, experience is capped one below LVUPEXP[1]; for example, with
			// LVUPEXP[1] = 100, a result of 150 adds only 99.
			int sumExp = Mathf.Min (ResultDialog.sumExp, LVUPEXP [1] - 1);
			addMyExp (sumExp, true);
			addMyCoin (ResultDialog.sumCoin);
		} else {
			addMyExp(ResultDialog.sumExp, true);
			addMyCoin (ResultDialog.sumCoin);
		}
	}

	public void DailyBonusComfirm(){
		if (tutorialFlag) {
			return;
		}
		// loginDay holds the first day on which the next bonus is due. On a fresh save it defaults
		// to today, so the first check grants a bonus.
		DateTime day = DateTime.Parse (loginDay, CultureInfo.InvariantCulture);
		DateTime Today = DateTime.Today;
		if (day <= Today) {
			Debug.Log ("LOGIN BONUS : "+Today);
			dailyBonusFlag = true;
			// If the bonus is granted on day D, loginDay becomes D+1, and a second check on D
			// finds D+1 > D and grants nothing.
			loginDay = Today.AddDays(1).ToString(CultureInfo.InvariantCulture);
			PlayerPrefs.SetString("PrefsLoginDay", loginDay);
			PlayerPrefs.SetInt ("PrefsLoginCount", ++loginCount);
		}
	}

	public void getDailyBonus(){
		if (!dailyBonusFlag || tutorialFlag) {
			return;
		}
		dailyBonusFlag = false;
		// The integer Range excludes its upper bound, so bonusNumber is 1 or 2, which grants item
		// 0 or item 1.
		int bonusNumber = UnityEngine.Random.Range (1, 3);
		addItem(bonusNumber - 1, 1);
		dialog.DailyBonus (bonusNumber);
		ClearJudge (0, loginCount);
	}

	public void TapIgnore(bool flag){
		// Callers must pair each TapIgnore(true) with a TapIgnore(false); taps stay blocked until
		// the count returns to zero.
		ignoreCount += flag ? 1 : -1;
		tapIgnore = (ignoreCount == 0)? false : true;
	}

	public void LoadingStart() {
		load.ShowLoading ();
	}

	public void LoadingEnd() {
		load.HideLoading ();
	}

	public void LoadingStart(OnStartFinish callBack) {
		onStartFinish = callBack;
		load.ShowLoading ();
	}

	public void LoadingEnd(OnEndFinish callBack) {
		onEndFinish = callBack;
		load.HideLoading ();
	}

	public void LoadingAuto(OnStartFinish sCallBack, OnEndFinish eCallBack) {
		onStartFinish = sCallBack;
		onEndFinish = eCallBack;
		load.AutoLoading ();
	}

	public void LoadingStartAuto(OnStartFinish callBack) {
		onStartFinish = callBack;
		load.AutoLoading ();
	}

	public void LoadingEndAuto(OnEndFinish callBack) {
		onEndFinish = callBack;
		load.AutoLoading ();
	}

	/// <summary>
	/// Runs and clears the pending start callback; calling it with none set does nothing.
	/// </summary>
	public void StartAnimeFinished() {
		if (onStartFinish != null) {
			onStartFinish ();
			onStartFinish = null;
		}
	}

	public void EndAnimeFinished() {
		if (onEndFinish != null) {
			onEndFinish ();
			onEndFinish = null;
		}
	}

	public void AdfurikunInterCall(int percent){
		if (InReFlag) {
			return;
		}
		if(tutorialFlag || adDeleteFlag){
			return;
		}
		// Range(0, 100) yields 0 to 99, so percent 30 shows the ad about 30% of the time, 0 never
		// shows it and 100 always does.
		if (UnityEngine.Random.Range (0, 100) < percent) {
			AdfurikunUtility.instance.showIntersAd (adfuri.gameObject, 0);
		}
	}

	public void AdfurikunInterCall(int percent, float delay){
		if (InReFlag) {
			return;
		}
		if(tutorialFlag || adDeleteFlag){
			return;
		}
		if (UnityEngine.Random.Range (0, 100) < percent) {
			StartCoroutine("DelayShow", delay);
		}
	}

	IEnumerator DelayShow(float delay){
		// Waits a random time between 0.5 seconds and the given delay before showing the ad.
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, delay));
		AdfurikunUtility.instance.showIntersAd (adfuri.gameObject, 0);
	}

	private void ChapterStart(){
		scenario.SetActive (true);
		scenario.SendMessage ("ChapterStart");
	}
		
	public void ScenarioMessage(string message){
		scenario.SendMessage (message);
	}

	public void ScenarioTutorialNext(bool next){
		scenario.SendMessage ("TutorialActionEnd", next);
	}

	/// <summary>
	/// Unlike the one-argument overload, this activates scenario first, because SendMessage does
	/// not reach an inactive object.
	/// </summary>
	public void ScenarioMessage(string message, int number){
		scenario.SetActive (true);
		scenario.SendMessage (message, number);
	}

	public void ScreenShot(UITexture texture){
		screenShot.shot (texture);
	}

	/// <summary>
	/// Invoked two seconds after a character post to release the messageFlag lock.
	/// </summary>
	private void WaitTime()
	{
		messageFlag = false;
	}

	public void LevelUPStart(){
		nextLevel();
		homeChara.SendMessage ("LevelUP");
	}

	/// <summary>
	/// Grants one item 1 each level up and keeps showing the review dialog until reviewFlag is set
	/// by LevelUPReview.
	/// </summary>
	public void LevelUPEnd(){
		Home.LevelUPModeEnd ();
		addItem (1, 1);
		if (reviewFlag) {
			return;
		}
		dialog.ShowReviewDialog ();
	}

	public void NextChapter(){
		LoadingStartAuto (new OnStartFinish (ChapterStart));
	}

	public void EndingChapter(){
		Debug.Log ("GameManager : EndingChapter");
		nextLevel ();
		LoadingStartAuto (new OnStartFinish (ChapterStart));
	}

	public void EndingEnd(){
		dialog.StoryComplete ();
		LevelUPEnd ();
	}	

	public void nextLevel(){
		level++;
		// During the tutorial, the level changes in memory only; TutorialEnd saves it once the
		// tutorial finishes.
		if(!tutorialFlag){
			PlayerPrefs.SetInt ("PrefsLevel", level);
			PlayerPrefs.Save ();
		}
	}

	public int getLevel(){
		return level;
	}

	public void nextChara(){
		setChara (level);
	}

	public void setChara(int number){
		homeChara.SendMessage ("ChangCharacter", number);
		chara = number;
	}

	public int getChara(){
		return chara;
	}

	/// <summary>
	/// Writes PrefsExp without PlayerPrefs.Save, so the value reaches disk with the next Save call
	/// elsewhere.
	/// </summary>
	public void addMyExp(int add, bool update){
		exp += add;
		if (update) {
			Home.UpdateMyExp ();
		}
		PlayerPrefs.SetInt ("PrefsExp", exp);
	}

	public int getMyExp(){
		// Level 11 and above is treated as the cap: experience and need both report 99999, and
		// remaining reports 0.
		if(level >= 11){
			return 99999;
		}
		return exp;
	}

	public int getNeedExp(){
		if(level >= 11){
			return 99999;
		}
		return LVUPEXP [level];
	}

	public int getRemainExp(){
		if(level >= 11){
			return 0;
		}
		return LVUPEXP [level] - exp;
	}

	public void addMyCoin(int add){
		coin += add;
		Home.UpdateMyCoin ();
	}

	/// <summary>
	/// Unlike addMyExp, this does not write PrefsExp; SetTimeStamp saves exp later.
	/// </summary>
	public void addMyEnemyExp(int add){
		CoinSE ();
		exp += add;
		Home.UpdateMyExpE ();
	}
		
	public int getMyCoin(){
		return coin;
	}

	public int getQuestAchive(int number){
		return questAchive [number];
	}

	/// <summary>
	/// Sums the tier indexes, so a quest on its third tier contributes 3 to the total.
	/// </summary>
	public int getQuestClearCount(){
		int clearCount = 0;
		foreach (int value in questAchive) {
			clearCount += value;
		}
		return clearCount;
	}

	/// <summary>
	/// The clear icon is hidden before the recheck, so ComfirmClearQuest turns it back on if any
	/// quest is still clearable.
	/// </summary>
	public void nextQuest(int number){
		clearIcon.SetActive (false);
		PlayerPrefs.SetInt ("PrefsQuestAchive" + number, ++questAchive [number]);
		PlayerPrefs.Save ();
		ComfirmClearQuest ();
	}

	public void changeUseWallColor(int type){
		Debug.Log("changeUseWallColor : "+type);
		wallColor = type; 
	}

	public void changeUseWallPhoto(int type){
		Debug.Log("changeUseWallPhoto : "+type);
		wallPhoto = type; 
	}

	public int getWallColor(){
		return wallColor;
	}

	public int getWallPhoto(){
		return wallPhoto;
	}

	public void changeUseDeco(int type, int decoNum){
		useDecos[type] = decoNum;
		// decoNum indexes that type's decoParamData row, so it must stay within the row; type 1
		// allows 0 to 4.
		decoParams[type] = decoParamData [type] [decoNum];
		PlayerPrefs.SetInt ("PrefsUseDeco" + type, useDecos[type]);
		PlayerPrefs.Save ();
		// HomePart refreshes its parameters only while active; during loading in Awake, this
		// depends on Home's active state at that time.
		if ( Home.gameObject.activeSelf) {
			Home.UpdateHomeParams ();
		}
	}

	public string getDecoParamText(int type, int decoNum){		
		if(decoNum == 0){
			return decoParamText [0];
		} 
		// For example, type 4 with decoNum 1 formats entry 6 with the value 2.
		return string.Format (decoParamText [decoParamType [type]], decoParamData [type] [decoNum]);
	}

	public int getMaxEnemy(){
		// For example, with decoration bonus 1 in types 1, 7 and 10, this gives 8+1+1+1 = 11, or
		// 15 with item 4 owned.
		int maxEnemy = 8 + decoParams [1] + decoParams [7] + decoParams [10];
		if (items [4] > 0) {
			maxEnemy += 4;
		}
		return maxEnemy;
	}

	public int getDropCoins(){
		// For example, 2 + 0 + 1 = 3 coins, which item 2 raises to CeilToInt(4.5) = 5.
		int dropCoin = 2 + decoParams [3] + decoParams [11];
		if (items [2] > 0) {
			dropCoin = Mathf.CeilToInt (dropCoin * 1.5f);
		}
		return dropCoin;
	}

	public int getEnemyTime(){
		return 60;
	}

	public int getLifeNeedTime(){
		// The result is in seconds: with decoration type 4 at 2, this gives 600 - 120 = 480, and
		// item 3 halves it to 240.
		int time = 600 - decoParams [4] * 60;
		if (items [3] > 0) {
			time = Mathf.CeilToInt (time * 0.5f);
		}
		return time;
	}

	public int getLifeMaxNeedTime(){
		return getLifeNeedTime () * 5;
	}

	public int getCoinBonus(){
		return decoParams [5] + decoParams [8];
	}

	public int getKnockBonus(){
		return decoParams [6];
	}

	public int getExpBonus1(){
		return decoParams [2];
	}

	public int getExpBonus2(){
		return decoParams [9];
	}


	public int[] getMyDecos(int type){
		return myDecos [type];
	}

	public bool getMyDecoAnlock(int type, int number){
		Debug.Log (string.Format ("type : {0} : number : {1}", type, number));
		return myDecos [type] [number] == 1;
	}

	public int completePercent(){
		// Integer division truncates, so 10 owned decorations give 1000 / 33 = 30.
		return decoCount * 100 / 33;
	}

	public bool buyMyDeco(int type, int decoNum, int price){
		// When coins are short, nothing changes and the method returns false; otherwise the count,
		// coins and ownership update, then quest 14 is rechecked.
		if (coin >= price) {
			decoCount++;
			addMyCoin (-price);
			setMyDeco (type, decoNum);
			ClearJudge (14, completePercent ());
			PlayerPrefs.SetInt ("PrefsCoin", coin);
			PlayerPrefs.Save ();
			return true;
		}
		return false;
	}

	private void setMyDeco(int type, int decoNum){
		myDecos [type] [decoNum] = 1;
		// Saved under the same key format that GetPlayerPrefs reads back, as type and slot
		// numbers.
		PlayerPrefs.SetInt (string.Format ("PrefsMyDeco{0:d}_{1:d}", type, decoNum), 1);
	}

	public int getUseDeco(int type){
		return useDecos [type];
	}

	public int[] getUseDecos(){
		return useDecos;
	}

	public void addPlayCount(){
		pcount[chara]++;
		PlayerPrefs.SetInt ("PrefsPlayCount" + chara, pcount [chara]);
		PlayerPrefs.Save ();
		totalPlay++;
	}

	public void addGoalCount(){
		gcount[chara]++;
		PlayerPrefs.SetInt ("PrefsGoalCount" + chara, gcount [chara]);
		totalGoal++;
		// Any gameMode outside 0 to 2 still updates the character and total counts but no
		// difficulty count.
		switch(gameMode) {
		case 0:
			easyGoal++;
			PlayerPrefs.SetInt ("PrefsEasy", easyGoal);
			break;
		case 1:
			normalGoal++;
			PlayerPrefs.SetInt ("PrefsNomal", normalGoal);
			break;
		case 2:
			hardGoal++;
			PlayerPrefs.SetInt ("PrefsHard", hardGoal);
			break;
		}
		PlayerPrefs.Save ();
	}

	public void addGameOverCount(){
		// This and the two knock counters below stay in memory until SetPlayerPrefs writes them on
		// pause or quit.
		gameOver++;
	}

	public void addKnockHomeEnemy(){
		TapSE ();
		kEnemyHome++;
	}

	public void addKnockPlayEnemy(){

		kEnemyPlay++;
	}

	public int getPlayCount(){
		return getPlayCount (chara);
	}

	public int getPlayCount(int number){
		return pcount[number];
	}

	public int getGoalCount(){
		return getGoalCount (chara);
	}

	public int getGoalCount(int number){
		return gcount [number];
	}

	public int useItem(int number){
		// Item 0 triggers the home enemy item; any other number adds 5 lives. The stock is then
		// reduced by one through addItem.
		if(number == 0){
			Home.UseEnemyItem ();
		} else {
			Home.addLifeCount(5);
		}
		return addItem (number, -1);
	}

	public int addItem(int number, int count){
		// The in-memory count takes the raw sum, while the saved and returned value is clamped at
		// zero; for example, a count of 0 reduced by 1 saves 0.
		int add = Mathf.Max (items [number] += count, 0);
		if (number == 0) {
			Debug.Log ("時計 ADD : " + count);
			appCCloud.Purchase.AddItemCount ("watch", count);
		} else if (number == 1) {
			Debug.Log ("パイ ADD : " + count);
			appCCloud.Purchase.AddItemCount ("life", count);
		}
		PlayerPrefs.SetInt ("PrefsItemCount" + number, add);
		PlayerPrefs.Save ();
		// Items 2 to 4 map to fever icons 0 to 2, and item 5 switches ads off.
		if (1 < number && number < 5) {
			Home.ShowFeverItem (number - 2);
		}
		if (number == 5) {
			AdfuriDelete ();
		}
		return add;
	}

	public int getItem(int number){
		return items [number];
	}

	private bool ClearJudge(int number, int value){
		// Reports a clear while the current tier's threshold is met, without advancing the tier.
		// It therefore keeps reporting on every call until nextQuest moves questAchive on.
		if (questAchive [number] < questCount [number].Length && value >= questCount [number] [questAchive [number]]) {
			if (!clearIcon.activeSelf) {
				clearIcon.SetActive (true);
			}
			quest.QuestClear (number);
			return true;
		}
		return false;
	}

	private bool CharacterClear(int number){
		bool isNew = false;
		// Character quests occupy indexes 3 to 12 for characters 1 to 10, and each is compared
		// with that character's play count.
		if (ClearJudge (number + 2, pcount [number])) {
			isNew = true;
		}
		return isNew;
	}

	public bool HomeAchive(){
		bool isNew = false;
		if (ClearJudge (0, loginCount)) {
			isNew = true;
		}
		if (ClearJudge (1, kEnemyHome)) {
			isNew = true;
		}
		// Level is scaled by 10 and capped at 100 to match quest 13's thresholds, so level 2
		// reaches the first tier of 20.
		if (ClearJudge (13, Mathf.Min(level * 10, 100))) {
			isNew = true;
		}
		if (ClearJudge (14, completePercent())) {
			isNew = true;
		}
		return isNew;
	}

	public bool PlayAchive(){
		bool isNew = false;
		// Every check runs even after one succeeds, so each clearable quest reaches
		// quest.QuestClear.
		if (ClearJudge (2, totalPlay)) {
			isNew = true;
		}
		for (int i = 1; i <= 10; i++) {
			if (CharacterClear (i)) {
				isNew = true; 
			}
		}
		if (ClearJudge (15, totalGoal)) {
			isNew = true;
		}
		if (ClearJudge (16, kEnemyPlay)) {
			isNew = true;
		}
		if (ClearJudge (17, gameOver)) {
			isNew = true;
		}
		return isNew;
	}

	private void ComfirmClearQuest(){
		HomeAchive ();
		PlayAchive ();
	}

	private void GetPlayerPrefs(){
		// Slot 0 of every per-type and per-character array is left at its default, since loading
		// starts from 1.
		for (int i = 1; i < 12; i++) {
			changeUseDeco (i, PlayerPrefs.GetInt ("PrefsUseDeco" + i ,0));
			pcount[i] = PlayerPrefs.GetInt ("PrefsPlayCount" + i, 0);
			gcount[i] = PlayerPrefs.GetInt ("PrefsGoalCount" + i, 0);
			totalPlay += pcount[i];
			totalGoal += gcount[i];
		}
		tutorialFlag = PlayerPrefs.GetInt ("PrefsTutorial", 0) == 0;
		reviewFlag = PlayerPrefs.GetInt ("PrefsReview", 0) == 1;
		loginCount = PlayerPrefs.GetInt ("PrefsLoginCount",0);
		loginDay = PlayerPrefs.GetString ("PrefsLoginDay", DateTime.Today.ToString(CultureInfo.InvariantCulture));
		timeStamp = PlayerPrefs.GetString ("PrefsTimeStamp");
		level = PlayerPrefs.GetInt ("PrefsLevel",0);
		exp = PlayerPrefs.GetInt ("PrefsExp", 0);
		chara = PlayerPrefs.GetInt ("PrefsChara", 1);
		coin = PlayerPrefs.GetInt ("PrefsCoin", 0);
		gameOver = PlayerPrefs.GetInt ("PrefsGameOver", 0);
		kEnemyHome = PlayerPrefs.GetInt ("PrefsKnockHomeEnemy", 0);
		kEnemyPlay = PlayerPrefs.GetInt ("PrefsKnockPlayEnemy", 0);
		wallColor = PlayerPrefs.GetInt ("PrefsWallColor", 1);
		wallPhoto = PlayerPrefs.GetInt ("PrefsWallPhoto", 0);
		top10 = PlayerPrefs.GetInt ("PrefsTop10", 0);
		easyGoal = PlayerPrefs.GetInt ("PrefsEasy", 0);
		normalGoal = PlayerPrefs.GetInt ("PrefsNomal", 0);
		hardGoal = PlayerPrefs.GetInt ("PrefsHard", 0);

		// A one-time migration guarded by its own key: it copies the total goal count into the
		// normal-mode count once, then marks the migration as done.
		if (PlayerPrefs.GetInt ("PrefsTotalChangeToNomal", 0) == 0) {
			normalGoal = totalGoal;
			PlayerPrefs.SetInt ("PrefsNomal", normalGoal);
			PlayerPrefs.SetInt ("PrefsTotalChangeToNomal", 1);
			PlayerPrefs.Save ();
		}
		// Type 0 has no decoration, so it is marked as unused with -1.
		useDecos [0] = -1;
		for (int i = 1; i < 12; i++) {
			int[] decos = new int[5];
			for (int j = 0; j <= 4; j++) {
				if (j == 0) {
					decos [j] = 1;
				} else {
					decos [j] = PlayerPrefs.GetInt (string.Format ("PrefsMyDeco{0:d}_{1:d}", i, j), 0);
					if (decos [j] != 0) {
						decoCount++;
					}
				}
			}
			myDecos [i] = decos;
		}
		for (int i = 0; i < 6; i++) {
			items [i] = PlayerPrefs.GetInt ("PrefsItemCount" + i, 0);
		}
		for (int i = 0; i < 18; i++) {
			questAchive [i] = PlayerPrefs.GetInt ("PrefsQuestAchive" + i, 0);
		}
		bgmFlag = PlayerPrefs.GetInt ("BGMONOFF",1);
		seFlag = PlayerPrefs.GetInt ("SEONOFF",1);
	}

	/// <summary>
	/// Saves the values that other methods change only in memory, such as coins from addMyCoin, the
	/// knock counters and the sound flags.
	/// </summary>
	private void SetPlayerPrefs(){
		PlayerPrefs.SetInt ("PrefsChara", chara);
		PlayerPrefs.SetInt ("PrefsCoin", coin);
		PlayerPrefs.SetInt ("PrefsGameOver", gameOver);
		PlayerPrefs.SetInt ("PrefsKnockHomeEnemy", kEnemyHome);
		PlayerPrefs.SetInt ("PrefsKnockPlayEnemy", kEnemyPlay);
		PlayerPrefs.SetInt ("PrefsWallColor", wallColor);
		PlayerPrefs.SetInt ("PrefsWallPhoto", wallPhoto);
		PlayerPrefs.SetInt ("BGMONOFF", bgmFlag);
		PlayerPrefs.SetInt ("SEONOFF", seFlag);
		PlayerPrefs.Save ();
	}
		
	public bool getBgmFlag(){
		return bgmFlag == 0;
	}

	public bool turnBgmFlag(){
		bgmFlag = (bgmFlag == 0) ? 1 : 0;
		bool flag = getBgmFlag();
		audioBGM.mute = flag;
		return flag;
	}

	public bool getSeFlag(){
		return seFlag == 0;
	}

	public bool turnSeFlag(){
		seFlag = (seFlag == 0) ? 1 : 0;
		bool flag = getSeFlag();
		audioSE.mute = flag;
		return flag;
	}

	public void ChangeBGM(PlayAudio audio){

		if (playAudio == audio){
			return;
		}
		if (audio == PlayAudio.stop) {
			audioBGM.Pause();
		} else {
			// The enum values story through result (0 to 4) index aClipBGM directly, so the array
			// needs at least five clips in that order.
			audioBGM.clip = aClipBGM[(int)audio];
			audioBGM.Play ();
		}
		playAudio = audio;
	}

	/// <summary>
	/// Pause and resume do not touch playAudio, so a later ChangeBGM to the same track will not
	/// restart it.
	/// </summary>
	public void PauseBGM() {
		audioBGM.Pause();
	}
		
	public void ResumeBGM() {
		audioBGM.Play();
	}

	public void ButtonSE() {
		audioSE.PlayOneShot(buttonSE);
	}

	public void CoinSE() {
		audioSE.PlayOneShot(coinSE);
	}
	public void NextTalkSE() {
		audioSE.PlayOneShot(nextTalkSE, 0.7f);
	}

	public void EncountSE() {
		audioSE.PlayOneShot(encountSE);
	}

	public void TapSE() {
		audioSE.PlayOneShot(winSE);
	}

	public void SplashSE() {
		audioSE.PlayOneShot(splashSE);
	}

	public void LvGaugeSE() {
		audioSE.PlayOneShot(lvGaugeSE);
	}

	public void DialogSE() {
		audioSE.PlayOneShot(dialogSE);
	}

	public void LevelSE() {
		audioSE.PlayOneShot(levelSE);
	}

	public void StrikeSE() {
		audioSE.PlayOneShot(strikeSE);
	}

	public void AnimalSE() {
		audioSE.PlayOneShot(animalSE);
	}

	public void DamageSE() {
		audioSE.PlayOneShot(damageSE);
	}

	public void PieSE() {
		audioSE.PlayOneShot(pieSE, 0.5f);
	}

	public void FeverSE() {
		audioSE.PlayOneShot(feverSE);
	}

	public void ClearSE() {
		audioSE.PlayOneShot(clearSE);
	}

	public void GameStartSE() {
		audioSE.PlayOneShot(gameStartSE);
	}

	public void GameOverSE() {
		audioSE.PlayOneShot(gameOverSE);
	}

	//---------------------------------------
	public void PostFaceBook()
	{
		string imagePath = string.Empty;
		string storeLink = string.Empty;
		// iOS and Android read the screenshot from persistentDataPath; other platforms use a
		// relative file name and the Android store text.
		switch (Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
			imagePath = Application.persistentDataPath + "/screenshot.png";
			storeLink = "【AppStore】\nhttps://app.example/ios";
			break;
		case RuntimePlatform.Android:
			imagePath = Application.persistentDataPath + "/screenshot.png";
			storeLink = "【GooglePlay】\nhttps://app.example/android";
			break;
		default:
			imagePath = "screenshot.png";
			storeLink = "【GooglePlay】\nhttps://app.example/android";
			break;
		}
		SocialConnector.PostMessage(
			SocialConnector.ServiceType.Facebook,
			string.Format("◆◇ストーカーちゃんと秘密の部屋◇◆ \n愛するカレに囲まれた\n自分だけの部屋をつくろう♪\n#ストーカーちゃん\n{0}", storeLink),
			string.Empty,
			imagePath
		);
	}

	public void PostTwitter()
	{
		string imagePath = string.Empty;
		string storeLink = string.Empty;
		switch (Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
			imagePath = Application.persistentDataPath + "/screenshot.png";
			storeLink = "【AppStore】\nhttps://app.example/ios";
			break;
		case RuntimePlatform.Android:
			imagePath = Application.persistentDataPath + "/screenshot.png";
			storeLink = "【GooglePlay】\nhttps://app.example/android";
			break;
		default:
			imagePath = "screenshot.png";
			storeLink = "【GooglePlay】\nhttps://app.example/android";
			break;
		}
		SocialConnector.PostMessage(
			SocialConnector.ServiceType.Twitter,
			string.Format("◆◇ストーカーちゃんと秘密の部屋◇◆ \n愛するカレに囲まれた\n自分だけの部屋をつくろう♪\n#ストーカーちゃん\n{0}", storeLink),
			string.Empty,
			imagePath
		);
	}

	//---------------------------------------
	public void LevelUPReview(){
		reviewFlag = true;
		PlayerPrefs.SetInt ("PrefsReview", 1);
		// Grants two of item 0 along with marking the review as done, which stops the review
		// dialog in LevelUPEnd.
		addItem ( 0, 2);
		OpenURL ();
	}

	public void OpenURL(){
		string url = string.Empty;
		switch (Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
			url = "https://app.example/ios";
			break;
		case RuntimePlatform.Android:
			url = "https://app.example/android";
			break;
		default:
			url = string.Empty;
			break;
		}
		// On platforms other than iOS and Android, the URL stays empty.
		Application.OpenURL(url);
	}


	public void CharaPostFaceBook(int num){
		// messageFlag blocks repeated posts until WaitTime clears it two seconds later.
		if(messageFlag){
			return;
		}
		messageFlag = true;
		Invoke ("WaitTime", 2f);
		screenShot.PostFaceBook (num);
	}

	public void CharaPostTwitter(int num){
		if(messageFlag){
			return;
		}
		messageFlag = true;
		Invoke ("WaitTime", 2f);
		screenShot.PostTwitter (num);
	}


	private void OnApplicationQuit(){
		// During the tutorial, nothing is saved on quit, so an unfinished tutorial starts again on
		// the next launch.
		if (tutorialFlag) {
			return;
		}
		SetTimeStamp();
		SetPlayerPrefs ();
		if (purcharseFlag) {
			PurchaseCheck ();
		}
	}

	public string GetTimeStamp(){
		return timeStamp;
	}

	public void SetTimeStamp(){
		if (tutorialFlag) {
			return;
		}
		// Stored in invariant culture so it can be parsed back the same way regardless of device
		// locale.
		timeStamp = DateTime.Now.ToString(CultureInfo.InvariantCulture);
		PlayerPrefs.SetString("PrefsTimeStamp", timeStamp);
		PlayerPrefs.SetInt ("PrefsExp", exp);
		PlayerPrefs.SetInt ("PrefsLifeTime", Home.lifeTime);
		PlayerPrefs.SetInt ("PrefsLifeCount", Home.lifeCount);
		PlayerPrefs.SetInt ("PrefsEnemyTime", Home.enemyTime);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Only the move into pause saves data; resuming does nothing here.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus){
		if (pauseStatus) {
			SetPlayerPrefs ();
		}
	}

	public void SelectWallAd(){
		showWallAd();
	}

	private void showAdcropsAd() {

		PlayerPrefs.SetString ("ChkAppListView", "value");

		Binding.ChkAppListView();
	}

	public void showWallAd() {
		ButtonSE ();
		APUnityPluginSetting setting = new APUnityPluginSetting ();
		setting.setParam (APUnityPluginSetting.AndroidAppKey, "YOUR_APPLI_PROMOTION_KEY");
		setting.setParam (APUnityPluginSetting.isClose, true);
		APUnityPlugin.ShowAppliPromotionWall (setting);
	}

	//予約者アイテム
	public void GetTop10(){
		dialog.GetItem ("予約して頂きありがとうございました！\nエネルギードリンクx4個を\nプレゼントしました！");
		addItem (1, 4);
		top10 = 1;
		// Written without PlayerPrefs.Save; the value reaches disk with the next Save.
		PlayerPrefs.SetInt ("PrefsTop10", 1);
	}

	public void ShowReward(){
		ButtonSE ();
		metaps.SendMessage ("showOfferWall");
	}

	public void OpenPurchase(){
		purcharseFlag = true;
		appCCloud.Purchase.OpenPurchaseView ();
	}

	public void PurchaseCheck(){
		// The purchase service's watch and life counts replace the local ones, which SplashEnd
		// pushed to it before this call.
		items [0] =  appCCloud.Purchase.GetItemCount ("watch");
		items [1] = appCCloud.Purchase.GetItemCount ("life");
		string[] itemName = new string[4]{ "enemy_drop_coin_plus", "life_time_half", "enemy_advent_count_plus4", "delete_ad" };
		for (int i = 2; i < 6; i++) {
			int j = i - 2;
			// An item not yet owned is granted once the service reports it as bought, together
			// with 8 of item 0 for ad removal or 6 for the others; an owned item only restores its
			// fever icon or the ad flag.
			if (items [i] == 0) {
				if (appCCloud.Purchase.GetItemCount (itemName[j]) == 1) {
					addItem (i, 1);
					if (j == 3) {
						addItem (0, 8);
					} else {
						addItem (0, 6);
					}
				}
			} else {
				if (i != 5) {
					Home.ShowFeverItem (j);
				} else {
					adDeleteFlag = true;
				}
			}
		}
		PlayerPrefs.SetInt ("PrefsItemCount" + 0, items[0]);
		PlayerPrefs.SetInt ("PrefsItemCount" + 1, items[1]);
		PlayerPrefs.Save ();
	
	}

	/// <summary>
	/// Sends the home knock count first, then opens the ranking view.
	/// </summary>
	public void OnRanking(){
		LobiRankingAPIBridge.SendRanking (
			name,
			"SendRankingCallback",
			"homeknock",
			kEnemyHome
		);
		LobiRankingBridge.PresentRanking ();
	}

	//========================================
	// 作成したランキングへ結果を送信するとCallbackが帰ってきます。
	//========================================
	private void SendRankingCallback(string message)
	{
	}

	//========================================
	// 指定したランキングIDのスコアを取得できます。
	//========================================
	private void GetRankingCallback(string message)
	{
	}

	//========================================
	// ランキング一覧の取得結果を受け取れます。
	//========================================
	private void GetRankingListCallback(string message)
	{
	}

	/// <summary>
	/// Named by string and invoked by the ranking bridge through this object's name, like the
	/// callbacks above, so its name must not change.
	/// </summary>
	private void SetAppLinkListenerCallback(string data)
	{
	}
}
