/*
 * Shows a quest list across three scroll pages; each entry shows its next target and reward from
 * GameManager's progress stage, and claimed rewards are paid here. getItem reads the stage, picks
 * the reward kind, pays it, advances the quest through nextQuest and redraws that entry. NextPage
 * and PrePage tween the scroll bar, and OnScrollFinished catches drags; both end in ChangeButton,
 * which syncs page, arrow buttons and scroll value.
 */
using UnityEngine;
using System.Collections.Generic;

public class Quest : MonoBehaviour {
	[SerializeField]
	private UIScrollBar scroll;
	[SerializeField]
	private UICenterOnChild grid;
	
	[SerializeField]
	private GameObject preBtn;
	[SerializeField]
	private GameObject nextBtn;
	
	private bool btnFlag;
	
	private int page = 1;
	private string centerName = string.Empty;
	
	/// <summary>
	/// One format per quest index; {0} takes the target from GameManager.questCount.
	/// </summary>
	private string[] questText = new string[] { "アプリを{0}日起動しよう！", "親衛隊を\n{0}人追い払おう", "ゲームに{0}回挑戦！", "ミカちゃんで\nゲームに{0}回挑戦",
																		 "メイドミカで\nゲームに{0}回挑戦", "キツネミカで\nゲームに{0}回挑戦", "ゾンビミカで\nゲームに{0}回挑戦", "チャイナミカで\nゲームに{0}回挑戦",
																		 "工事ミカで\nゲームに{0}回挑戦", "サバイバルミカで\nゲームに{0}回挑戦", "JKミカで\nゲームに{0}回挑戦", "ミカナースで\nゲームに{0}回挑戦",
																		 "ストーカーちゃんで\nゲームに{0}回挑戦", "ミカちゃん\nコンプリート率{0}%", "家具コンプリート率{0}%", "ゲームのクリア回数 {0}回", 
																		 "ゲーム中に敵を\n踏んだ回数 {0}体", "ゲームオーバー回数 {0}回"	};
	/// <summary>
	/// Reward kind per quest: 0 coins, 1 item 0, 2 item 1, 3 kind chosen per stage from irregular.
	/// </summary>
	[SerializeField]
	private int[] rewardType;
	[SerializeField]
	private int[] irregular;
	/// <summary>
	/// rewardCount[quest][stage] is the amount paid, where stage is the getQuestAchive count.
	/// </summary>
	private int[][] rewardCount = new int[][] { 
															new int[]{ 1, 1, 1, 1, 1, 1, 1 }, 
															new int[]{ 300, 500, 700, 1000, 1500 }, 
															new int[]{ 300, 500, 1000 },
															new int[]{ 100, 200, 300 },
															new int[]{ 120, 240, 360 },
															new int[]{ 140, 280, 420 },
															new int[]{ 160, 320, 480 },
															new int[]{ 180, 360, 540 },
															new int[]{ 200, 400, 600 },
															new int[]{ 220, 440, 660 },
															new int[]{ 240, 480, 720 },
															new int[]{ 260, 520, 780 },
															new int[]{ 280, 560, 840 },
															new int[]{ 1, 1, 1, 1, 1 }, 
															new int[]{ 300, 500, 700, 1000, 1 }, 
															new int[]{ 1, 1, 1 },
															new int[]{ 500, 700, 1000 },
															new int[]{ 500, 700, 1000 } 
														};
	
	[SerializeField]
	private UILabel[] questLabel;
	[SerializeField]
	private UILabel[] feeLabel;
	
	[SerializeField]
	private UISprite rewardIcon1;
	
	[SerializeField]
	private Transform[] clears;
	
	private static Dictionary<string, int> ci;
	
	public void QuestClear(int num) {
		clears[num].gameObject.SetActive(true);
	}
	
	private void Start() {
		grid.onFinished = OnScrollFinished;
	}
	
	private void OnEnable() {
		// HomeAchive runs before any entry is redrawn.
		GameManager.Instance.HomeAchive();
		for(int i = 0; i < questLabel.Length; i++) {
			ChangeQuestButton(i);
		}
	}
	
	private void ChangeQuestButton(int number) {
		int count = GameManager.Instance.getQuestAchive(number);
		
		// Stage past the last target: the entry shows its "Acquired" child and its text is left
		// alone.
		if(count >= GameManager.Instance.questCount[number].Length) {
			questLabel[number].transform.parent.FindChild("Acquired").gameObject.SetActive(true);
		} else {
			questLabel[number].text = string.Format(questText[number], GameManager.Instance.questCount[number][count]);
			feeLabel[number].text = string.Format("+{0}", rewardCount[number][count]);
			
			int type = rewardType[number];
			if(type == 3) {
				// Type 3 icons follow irregular[count]; coins are drawn at 0.75 scale, items at 1,
				// all on the one rewardIcon1.
				switch(irregular[count]) {
					case 0 : 	rewardIcon1.spriteName = "coin";
																				rewardIcon1.transform.setScaleXY(0.75f); break;
					case 1 : 	rewardIcon1.spriteName = "quest_item_1";
																					rewardIcon1.transform.setScaleXY(1); break;
					case 2 : 	rewardIcon1.spriteName = "quest_item_2";
																				rewardIcon1.transform.setScaleXY(1); break;
				}
			}
		}
	}
	
	public void getItem(Transform tr) {
		GameManager.Instance.dialog.GetItem("クエストクリアおめでとう！\nアイテムを受け取りました");
		// The quest index comes from the button's name.
		int num = int.Parse(tr.name);
		Debug.Log ("Number : " + num);
		int count = GameManager.Instance.getQuestAchive(num);
		int type = rewardType[num];
		
		if(type == 3) {
				// Type 3 pays a kind that depends on the stage: if irregular[1] is 2, stage 1 pays
				// item 1.
				type = irregular[count];
		}
		// Amount is read at the current stage before nextQuest advances it, so the payout matches
		// the stage being claimed.
		int c = rewardCount[num][count];
		switch(type) {
			case 0 : Debug.Log ("Coin  : " + c);
																GameManager.Instance.addMyCoin(c);
																break;
			case 1 : Debug.Log ("Watch : " + c);
																	GameManager.Instance.addItem(0, c);
																	break;
			case 2 : Debug.Log ("Pie   : " + c);
																GameManager.Instance.addItem(1, c);
																break;
		}
		clears[num].gameObject.SetActive(false);
		GameManager.Instance.nextQuest(num);
		ChangeQuestButton(num);
	}
	
	public void NextPage() {
		// btnFlag blocks clicks until CompleteHandler runs at the end of the tween.
		if(btnFlag) {
			return;
		}
		btnFlag = true;
		page += 1;
		movePage();
	}
	public void PrePage() {
		if(btnFlag) {
			return;
		}
		btnFlag = true;
		page -= 1;
		movePage();
	}
	
	private void movePage() {
		// Page p maps to scroll value 0.5 * (p - 1): page 1 is 0, page 2 is 0.5, page 3 is 1;
		// iTween calls the two handlers by name on this object.
		iTween.ValueTo(gameObject, iTween.Hash(
           "from", scroll.value,
           "to", 0.5f * (page - 1),
           "time", 0.5f,
           "onupdate", "UpdateHandler",
           "oncomplete", "CompleteHandler",
		    "easetype", iTween.EaseType.linear
        ));
	}
	
	private void UpdateHandler(float v) {
		scroll.value = v;
	}
	private void CompleteHandler() {
		Debug.Log ("CompleteHandler : Page" + page);
		ChangeButton("Page" + page);
		btnFlag = false;
	}
	
	private void OnScrollFinished() {
		string str = grid.centeredObject.name;
		// Skip if the centered page has not changed.
		if(centerName.Equals(str)) {
			return;
		}
		Debug.Log("OnScrollFinished : " + str);
		ChangeButton(str);
	}
	private void ChangeButton(string center) {
		centerName = center;
		// Unknown names leave page as it was, but the scroll value is still reset from it.
		switch(centerName) {
			case "Page1" : page = 1;
										preBtn.SetActive(false);
										nextBtn.SetActive(true);
										break;
			case "Page2" : page = 2;
										preBtn.SetActive(true);
										nextBtn.SetActive(true);
										break;
			case "Page3" : page = 3;
										preBtn.SetActive(true);
										nextBtn.SetActive(false);
										break;
		}
		
		scroll.value = 0.5f * (page - 1);
	}
}
