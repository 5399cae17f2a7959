/*
 * Plays the story screens from JSON loaded out of Resources with LitJson. The tutorial runs
 * through Next, the ending through NextPage, and the opening and numbered chapters through
 * NextTalk. All three modes share one cursor: num counts up to endNum, and tapFlag drops to false
 * once the end branch has run. animeFlag blocks taps while a fade or blackout plays. onAnimeEnd
 * points at the current page advancer, so some animations turn the page on their own. ChapterStart
 * is the entry point. ChapterEnd decides where control goes next: the tutorial, the ending, a
 * level-up or back home.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;


[Serializable]
public class TutorialData {
	public string icon;
	public bool action;
	public string actionType;
	public string message;
}

[Serializable]
public class ScenarioData {
	public string cLeft;
	public string cType;
	public string cFace;
	public bool cEye;
	public string cRight;
	public string mName;
	public string message;
	public string grayout;
	public bool fadeIn;
	public bool fadeOut;
	public bool fadePosiLeft;
	public bool blackOut;
}

[Serializable]
public class EndingData {
	public string cLeft;
	public string cType;
	public string cFace;
	public bool cEye;
	public string cRight;
	public string mName;
	public string message;
	public string grayout;
	public bool fadeOut;
	public bool blackOut;
	public bool black;
	public bool textFade;
}
public class Scenario : MonoBehaviour {

	#region 変数
	/// <summary>
	/// Set by ChapterStart and OpeningEnd. ChapterEnd uses it to tell a story run from a replay.
	/// </summary>
	[SerializeField] private bool mainStory;
	[SerializeField] private bool opEnd;
	[SerializeField] private bool edEnd;


	//共通部
	private int num;
	/// <summary>
	/// Remembers the chapter number SelectChapterStart was given. The replay branch of ChapterEnd
	/// reads it.
	/// </summary>
	private int selectNum;
	private int endNum;
	/// <summary>
	/// True while a fade or blackout runs. All three page advancers ignore taps while it is set.
	/// </summary>
	private bool animeFlag;
	/// <summary>
	/// Set true when a mode starts and false after its end branch, so the end code runs once.
	/// </summary>
	private bool tapFlag;
	/// <summary>
	/// Chooses which standing sprite UpdateHandler fades.
	/// </summary>
	private bool animePosiLeft;

	[SerializeField] private Color gray;
	[SerializeField] private GameObject oped;
	[SerializeField] private GameObject tutorial;
	[SerializeField] private GameObject chapter;
	private List<EndingData> endingData;
	private List<TutorialData> tutorialData;
	private List<ScenarioData> scenarioData;

	//チュートリアル・チャプター部
	[SerializeField] private UISprite icon;
	/// <summary>
	/// Target of the shared blackout tween handlers. It is reassigned before each blackout.
	/// </summary>
	[SerializeField] private UISprite bOut;
	[SerializeField] private UILabel message;
	[SerializeField] private UILabel name;
	[SerializeField] private UILabel eName;
	[SerializeField] private UILabel eLabel;
	[SerializeField] private bool action;
	[SerializeField] private GameObject enter;
	[SerializeField] private UILabel talk;
	[SerializeField] private UISprite leftChara;
	[SerializeField] private UISprite face;
	[SerializeField] private UISprite rightChara;
	[SerializeField] private UISprite cBlackout;
	[SerializeField] private GameObject eye;

	[SerializeField] private GameObject nameFrame;


	/// <summary>
	/// Highlight code of the current chapter page. It is stored so later checks in NextTalk can
	/// read it.
	/// </summary>
	[SerializeField] private string grayout;


	//OP・ED部
	[SerializeField] private UILabel eTalk;
	[SerializeField] private UISprite eLeftChara;
	[SerializeField] private UISprite eFace;
	[SerializeField] private UISprite eRightChara;
	[SerializeField] private UISprite eBlackout;
	[SerializeField] private UISprite eTextBox;
	[SerializeField] private UISprite eImage;
	[SerializeField] private GameObject eEye;
	[SerializeField] private GameObject eNameFrame;

	[SerializeField] private GameObject enter1;
	[SerializeField] private GameObject enter2;

	[SerializeField] private string eGrayout;
	#endregion

	public delegate void OnAnimeEnd();
	/// <summary>
	/// Called when a blackout, Black or a text fade completes. NextPage or NextTalk is assigned
	/// here, so the story advances without a tap.
	/// </summary>
	public OnAnimeEnd onAnimeEnd;



	#region 関数

	#region OP・ED
	// おーぷにんぐ開始
	private void OpeningStart(){
		// The opening is scenario file 1 played through NextTalk, not through the ending path.
		NormalChapterStart (1);
	}

	private void EndingStart(){
		oped.SetActive (true);
		chapter.SetActive (false);
		// Marks the ending as running. ChapterEnd reads this to choose EndingEnd.
		edEnd = true;
		LoadOpEd ("Ending");
		num = 0;
		endNum = endingData.Count;
		tapFlag = true;

		eBlackout.alpha = 0f;
		// The text box is made visible again, because an ending text fade leaves its alpha at 0.
		eTextBox.alpha = 1f;
		enter2.SetActive (false);
		eLabel.gameObject.SetActive (false);

		onAnimeEnd = NextPage;
		NextPage ();

	}
	#endregion



	#region チュートリアル
	//チュートリアル開始時の処理
	private void TutorialStart(){
		oped.SetActive (false);
		chapter.SetActive (false);
		tutorial.SetActive (true);
		SingletonMonoBehaviourFast<GameManager>.Instance.TapIgnore (true);
		SingletonMonoBehaviourFast<GameManager>.Instance.Home.gameObject.SetActive (true);
		LoadTutorial ();
		num = 0;
		endNum = tutorialData.Count;
		tapFlag = true;
		Next ();
	}

	//行動終了後の処理
	public void TutorialActionEnd(bool nextFlag){
		// Ignoring taps again closes the window that action codes 2 and 3 opened.
		if (!SingletonMonoBehaviourFast<GameManager>.Instance.tapIgnore) {
			SingletonMonoBehaviourFast<GameManager>.Instance.TapIgnore (true);
		}
		GetComponent<Collider> ().enabled = true;
		enter.SetActive (true);
		action = false;
		if (nextFlag) {
			Next ();
		}
	}

	//チュートリアル次へ
	private void Next(){
		// While an action is pending, taps do nothing. Only TutorialActionEnd clears the flag.
		if (action) {
			return;
		}
		SingletonMonoBehaviourFast<GameManager>.Instance.NextTalkSE ();
		if (num != endNum) {
			icon.spriteName = tutorialData [num].icon;
			message.text = tutorialData [num].message;
			action = tutorialData [num].action;
			if (action) {
				enter.SetActive (false);
				//他状態への設定
				switch (tutorialData [num].actionType) {
				case "1":
					SingletonMonoBehaviourFast<GameManager>.Instance.Home.TutorialActionStart (1.0f);
					break;
				case "2":
					SingletonMonoBehaviourFast<GameManager>.Instance.TapIgnore (false);
					break;
				case "3":
					SingletonMonoBehaviourFast<GameManager>.Instance.TapIgnore (false);
					break;
				case "4":
					// Code 4 also disables this collider. TutorialActionEnd enables it again.
					GetComponent<Collider> ().enabled = false;
					SingletonMonoBehaviourFast<GameManager>.Instance.Home.TutorialActionStart (1.0f);
					break;
				case "5":
					SingletonMonoBehaviourFast<GameManager>.Instance.Home.TutorialActionStart (0.5f);
					break;
				case "6":
					SingletonMonoBehaviourFast<GameManager>.Instance.Home.TutorialActionStart (0.5f);
					break;
				case "7":
					SingletonMonoBehaviourFast<GameManager>.Instance.Home.TutorialActionStart (0.5f);
					break;
				}
			}
			num++;
		} else if(tapFlag) {
			Debug.Log ("Tutorial END");
			// Once the tutorial has ended, the story flags are cleared and control passes to
			// GameManager's home part.
			tutorialData.Clear ();
			tutorialData = null;
			tapFlag = false;
			mainStory = false;
			opEnd = false;
			SingletonMonoBehaviourFast<GameManager>.Instance.TutorialEnd ();
			SingletonMonoBehaviourFast<GameManager>.Instance.HomePartStart ();
			SingletonMonoBehaviourFast<GameManager>.Instance.Home.LoadingEnd ();
			gameObject.SetActive (false);

		}
	}

	#endregion

	//共通部
	//おーぷにんぐ・チャプター次へ
	public void NextPage(){
		// The guard also lets NextPage run as onAnimeEnd, because every completion handler clears
		// animeFlag before calling it.
		if (animeFlag || !tapFlag) {
			return;
		}
		SingletonMonoBehaviourFast<GameManager>.Instance.NextTalkSE ();
		if (num != endNum) {
			grayout = endingData [num].grayout;

			// Grayout "4" pages show only the special ending image and label steps. Characters and
			// talk text are left as they were.
			if (grayout.Equals ("4")) {
				//特殊シーン
				switch (endingData [num].message) {
				case "1":
					eImage.spriteName = "ed_01"; 
					eImage.MakePixelPerfect ();
					eImage.gameObject.SetActive (true);
					eImage.transform.localPositionY (-320f);
					enter2.SetActive (true);
					break;
				case "2":
					eImage.spriteName = "ed_02";
					eImage.MakePixelPerfect ();
					eImage.GetComponent<TweenPosition> ().enabled = true;
					break;
				case "3":
					eImage.gameObject.SetActive (false);
					eImage.GetComponent<TweenPosition> ().enabled = false;
					eImage.GetComponent<TweenPosition> ().ResetToBeginning ();
					eLabel.gameObject.SetActive (true);
					eLabel.text = "ミカ・・・僕もずっと見ていたよ・・・";
					break;
				case "4":
					eLabel.text = "To be continued…";
					break;
				}
			} else {
				// Code 1 highlights the left character. Code 2 highlights the right one and hides
				// the eye. Code 3 grays both and hides the name frame. Any other code leaves the
				// colors unchanged.
				switch (grayout) {
				case "1":
					eNameFrame.SetActive (true);
					eName.text = endingData [num].mName;
					eLeftChara.color = Color.white;
					eFace.color = Color.white;
					eRightChara.color = gray;
					break;
				case "2":
					eNameFrame.SetActive (true);
					eName.text = endingData [num].mName;
					eRightChara.color = Color.white;
					eLeftChara.color = gray;
					eFace.color = gray;
					eEye.SetActive (false);
					break;
				case "3":
					eNameFrame.SetActive (false);
					eRightChara.color = gray;
					eLeftChara.color = gray;
					eFace.color = gray;
					eEye.SetActive (false);
					break;
				}

				//立ち絵の設定
				string leftCharaName = endingData [num].cLeft;
				int leftNum = int.Parse (leftCharaName);
				// Only ids 1 to 9 get a face layer and a type suffix. For example, cLeft "3" with
				// cType "a1" gives "character3_a1", and cLeft "0" gives "character0".
				if (1 <= leftNum && leftNum <= 9) {
					eFace.gameObject.SetActive (true);
					switch (endingData [num].cType) {
					case "a1":
					case "a2":
						eFace.spriteName = "face" + endingData[num].cFace;
						// The eye is shown only when the left character is highlighted.
						if(grayout.Equals("1")){
							eEye.SetActive(endingData[num].cEye);
						}
						break;
					default:
						eFace.spriteName = "clear"; 
						eEye.SetActive (false);
						break;
					}
					leftCharaName = leftCharaName + "_" + endingData [num].cType;
				} else {
					eFace.gameObject.SetActive(false);
					eEye.SetActive (false);
				}
				eLeftChara.spriteName = "character" + leftCharaName;
				eLeftChara.MakePixelPerfect ();
				eRightChara.spriteName = "character" + endingData [num].cRight;
				eRightChara.MakePixelPerfect ();
				eTalk.text = endingData [num].message;

				//黒幕
				if (endingData [num].blackOut) {
					Debug.Log ("BLACK OUT");
					animeFlag = true;
					eBlackout.gameObject.SetActive (true);
					// The sprite fades to black, BlackIn turns the page, and then the sprite fades
					// back out.
					BlackOut (eBlackout);
				}

				//黒
				if (endingData [num].black) {
					Debug.Log ("BLACK");
					animeFlag = true;
					eBlackout.gameObject.SetActive (true);
					// Black reuses the shared handlers through bOut. It fades in and never fades
					// out.
					bOut = eBlackout;
					StartCoroutine ("Black");
				}

				//テキストフェードアウト
				if (endingData [num].textFade) {
					Debug.Log("FADE OUT");
					animeFlag = true;
					// The text box fades from 1 to 0 over 2 s. eCompleteHandler then turns the
					// page.
					iTween.ValueTo (gameObject, iTween.Hash ("from", 1, "to", 0, "time", 2.0f, "onupdate", "eUpdateHandler", "oncomplete", "eCompleteHandler"));
				}
			}
			num++;
		}else if(tapFlag){
			Debug.Log("Opening or Ending END");
			endingData.Clear();
			endingData = null;
			tapFlag = false;
			// Reached on the first tap after the last page.
			ChapterEnd();
		}
	}

	IEnumerator Black(){
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 1, "time", 1.5f, "onupdate", "UpdateHandlerB"));
		// The page turns 7 s after the tween starts, which is well after its 1.5 s fade has
		// finished.
		yield return new WaitForSeconds (7.0f);
		animeFlag = false;
		if (onAnimeEnd != null) {
			onAnimeEnd ();
		}
	}

	void BlackOut(UISprite sp){
		bOut = sp;
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 1, "time", 1.5f, "onupdate", "UpdateHandlerB","oncomplete","BlackIn"));
	}

	void BlackIn(){
		// animeFlag is cleared before onAnimeEnd runs, because the advancer would return at once
		// otherwise. The next page starts while the black sprite fades back out.
		animeFlag = false;
		if (onAnimeEnd != null) {
			onAnimeEnd ();
		}
		iTween.ValueTo (gameObject, iTween.Hash ("from", 1, "to", 0, "time", 1.5f, "onupdate", "UpdateHandlerB","oncomplete","CompleteHandlerB"));
	}

	/// <summary>
	/// iTween calls these handlers by name with the tweened value, which runs from 0 to 1 or from 1
	/// to 0.
	/// </summary>
	void UpdateHandlerB(float value){
		bOut.alpha = value;
	}

	void CompleteHandlerB(){
		Debug.Log ("BALCK OUT COMPLETE");
		bOut.alpha = 0f;
		bOut.gameObject.SetActive (false);
	}

	void eUpdateHandler(float value){
		eTextBox.alpha = value;
	}

	void eCompleteHandler(){
		Debug.Log ("NEXT PAGE NEXT PAGE1");
		eTextBox.alpha = 0f;
		animeFlag = false;
		if (onAnimeEnd != null) {
			Debug.Log ("NEXT PAGE NEXT PAGE2");
			onAnimeEnd ();
		}
	}

	//オープニング終了
	private void OpeningEnd(){
		mainStory = true;
		opEnd = true;
		Debug.Log("OpeningEnd");
		// After the first opening, the tutorial plays next.
		TutorialStart ();
	}

	//一話終了
	private void EpsodeOneEnd(){
		Debug.Log ("EpsodeOneEnd");
	}
		
	private void EndingEnd(){
		edEnd = false;
		gameObject.SetActive (false);
		SingletonMonoBehaviourFast<GameManager>.Instance.EndingEnd ();
	}

	private void SelectEnd(){
		gameObject.SetActive (false);
	}
		
	//チャプター開始時の処理
	private void ChapterStart(){
		// The level decides which chapter plays. For example, 5 loads "Scenerios/Scenario5", 1
		// plays the opening and 11 plays the ending.
		int level = SingletonMonoBehaviourFast<GameManager> .Instance.getLevel ();
		Debug.Log("ChapterStart : " + level);
		// Sends a "Chapter" analytics event with the level, then dispatches it.
		GoogleAnalytics.instance.Add (new GAEvent ("Chapter", level.ToString()));
		GoogleAnalytics.instance.Dispatch ();
		mainStory = true;
		SelectChapterStart (level);
	}


	private void NormalChapterStart(int number){
		oped.SetActive (false);
		chapter.SetActive (true);
		tutorial.SetActive (false);
		LoadScenario (number);
		num = 0;
		endNum = scenarioData.Count;
		tapFlag = true;
		// Only blackouts call onAnimeEnd in chapters. Fade-in and fade-out pages wait for a tap
		// after CompleteHandler.
		onAnimeEnd = NextTalk;
		NextTalk ();
	}

	private void SelectChapterStart(int number){
		SingletonMonoBehaviourFast<GameManager>.Instance.ChangeBGM (GameManager.PlayAudio.story);
		selectNum = number;
		if (number == 1) {
			OpeningStart ();
		}else if(number == 11){
			EndingStart ();	
		}else{
			NormalChapterStart (number);
		}
	}

	//チャプター終了後の処理
	private void ChapterEnd(){
		// Story branch. Level 1 goes to the tutorial only while the opening has not ended. Level
		// 11 either finishes or restarts the ending. Any other level goes home through LevelUPEnd.
		if (mainStory) {
			mainStory = false;
			switch(SingletonMonoBehaviourFast<GameManager>.Instance.getLevel()){
			case 1:
				if(!opEnd){
					SingletonMonoBehaviourFast<GameManager>.Instance.LoadingStartAuto(new GameManager.OnStartFinish(OpeningEnd));
				}
				break;
			case 11:
				if(edEnd){
					SingletonMonoBehaviourFast<GameManager>.Instance.LoadingStartAuto(new GameManager.OnStartFinish(EndingEnd));
				}else{
					EndingStart();
				}
				break;
			default:
				SingletonMonoBehaviourFast<GameManager>.Instance.LoadingAuto(new GameManager.OnStartFinish(SelectEnd),new GameManager.OnEndFinish(SingletonMonoBehaviourFast<GameManager>.Instance.LevelUPEnd));
				break;
			}
		}else{
			// Replay branch. Chapter 11 is played through EndingStart until edEnd is set. After
			// that, edEnd is cleared and the screen closes.
			if (selectNum != 11) {
				SingletonMonoBehaviourFast<GameManager>.Instance.LoadingStartAuto (new GameManager.OnStartFinish (SelectEnd));
			} else {
				if (edEnd) {
					edEnd = false;
					SingletonMonoBehaviourFast<GameManager>.Instance.LoadingStartAuto (new GameManager.OnStartFinish (SelectEnd));
				} else {
					EndingStart();
				}
			}

		}

		// Runs after every branch, including the ones that call EndingStart directly.
		SingletonMonoBehaviourFast<GameManager>.Instance.ChangeBGM (GameManager.PlayAudio.home);
	}

	private void NextTalk(){
		if (animeFlag || !tapFlag) {
			return;
		}
		SingletonMonoBehaviourFast<GameManager>.Instance.NextTalkSE ();
		if (num != endNum) {
			animePosiLeft = scenarioData [num].fadePosiLeft;
			if (scenarioData [num].fadeIn) {
				if(animePosiLeft){
					face.color = Color.white;
					leftChara.color = Color.white;
					leftChara.alpha = 0;
				}else{		
					face.color = Color.white;
					rightChara.color = Color.white;
					rightChara.alpha = 0;
				}
			} else {

					// grayout is reassigned only on pages without a fade-in. On fade-in pages, the
					// grayout checks below use the previous page's value.
					grayout = scenarioData [num].grayout;

					switch (grayout) {
					case "1":
						leftChara.color = Color.white;
						face.color = Color.white;
						rightChara.color = gray;
						break;
					case "2":
						rightChara.color = Color.white;
						leftChara.color = gray;
						face.color = gray;
						eye.SetActive (false);
						break;
					case "3":
						rightChara.color = gray;
						leftChara.color = gray;
						face.color = gray;
						eye.SetActive (false);
						break;
					}


				}

			//立ち絵の表情設定
				string leftCharaName = scenarioData [num].cLeft;
				int leftNum = int.Parse (leftCharaName);
				// Chapters accept left ids 1 to 10 for the face layer, while the ending accepts
				// only 1 to 9.
				if (1 <= leftNum && leftNum <= 10) {
					face.gameObject.SetActive (true);
					switch (scenarioData [num].cType) {
					case "a1":
					case "a2":
						face.spriteName = "face" + scenarioData[num].cFace;
						if(grayout.Equals("1")){
							eye.SetActive(scenarioData[num].cEye);
						}
						break;
					default:
						face.spriteName = "clear"; 
				eye.SetActive(false);
				break;

				}
				leftCharaName = leftCharaName + "_" + scenarioData [num].cType;
			} else {
				face.gameObject.SetActive(false);
				eye.SetActive(false);
			}

			this.leftChara.spriteName = "character" + leftCharaName;
			this.leftChara.MakePixelPerfect ();
			this.rightChara.spriteName = "character" + scenarioData [num].cRight;
			this.rightChara.MakePixelPerfect ();
			this.talk.text = scenarioData [num].message;
			// Code 3 is narration, so the name frame is hidden.
			if (grayout.Equals ("3")) {
				nameFrame.SetActive (false);
			} else {
				nameFrame.SetActive (true);
				this.name.text = scenarioData [num].mName;
			}
			//フェードイン
			if (scenarioData [num].fadeIn) {
				Debug.Log("FADE IN");
				animeFlag = true;
				// Fades the side chosen by fadePosiLeft from 0 to 1 over 2 s. CompleteHandler only
				// clears animeFlag, so the player must tap to go on.
				iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 1.0f, "time", 2.0f, "onupdate", "UpdateHandler", "oncomplete", "CompleteHandler"));
			}
			//フェードアウト
			if (scenarioData [num].fadeOut) {
				Debug.Log("FADE OUT");
				animeFlag = true;
				iTween.ValueTo (gameObject, iTween.Hash ("from", 1, "to", 0, "time", 2.0f, "onupdate", "UpdateHandler", "oncomplete", "CompleteHandler"));
			}
			//黒幕
			if (scenarioData [num].blackOut) {
				Debug.Log ("BLACK OUT");
				animeFlag = true;
				cBlackout.gameObject.SetActive (true);
				BlackOut (cBlackout);
			}


			num++;
		}else if(tapFlag){
			Debug.Log("Chapter END");
			scenarioData.Clear();
			scenarioData = null;
			tapFlag = false;
			ChapterEnd();
		}
	}

	void UpdateHandler(float value){
		if (animePosiLeft) {
			leftChara.alpha = value;
		} else {
			rightChara.alpha = value;
		}
	}

	void CompleteHandler(){
		Debug.Log("FADE COMPLETE");
		animeFlag = false;
	}

	#region データ読込
	private void LoadOpEd(string fileName){
		// The loaded asset is instantiated, and its text is parsed as a JSON array. A new list is
		// built each time, so earlier data is replaced.
		TextAsset textAsset = Instantiate (Resources.Load ("OpEd/"+fileName)) as TextAsset;
		string json = textAsset.text;
		endingData = new List<EndingData>();
		endingData.AddRange (JsonMapper.ToObject<EndingData[]> (json));
	}

	private void LoadTutorial(){
		TextAsset textAsset = Instantiate (Resources.Load ("Tutorial")) as TextAsset;
		string json = textAsset.text;
		tutorialData = new List<TutorialData>();
		tutorialData.AddRange (JsonMapper.ToObject<TutorialData[]> (json));
	}

	private void LoadScenario(int number){
		// Example: number 3 loads "Scenerios/Scenario3".
		string file = "Scenario" + number;
		TextAsset textAsset = Instantiate (Resources.Load ("Scenerios/"+file)) as TextAsset;
		string json = textAsset.text;
		scenarioData = new List<ScenarioData>();
		scenarioData.AddRange (JsonMapper.ToObject<ScenarioData[]> (json));
		Debug.Log ("LoadScenario : " + file);

	}
	#endregion

	#endregion
}
