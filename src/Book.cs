/*
 * Unlocks character thumbnails in a grid as the player's level rises, marks the character in use,
 * and opens a detail dialog when a thumbnail is picked. OnEnable refreshes thumbnails and the mark
 * from GameManager. SelectChara fills the dialog and remembers the pick in selectTemp, and
 * ChangeCharacter commits that pick to GameManager and moves the mark. An eleventh slot is
 * revealed on its own path once the quest clear count reaches 64.
 */
using UnityEngine;

public class Book : MonoBehaviour {
	[SerializeField]
	private int tempNum;
	
	[HideInInspector]
	public int selectTemp;
	[SerializeField]
	private Transform selectMark;
	[SerializeField]
	private Transform grid;
	
	[SerializeField]
	private UISprite[] icons;
	[SerializeField]
	private UISprite[] names;
	
	private bool secretFlag;

	[SerializeField]
	private GameObject dialog;
	
	[SerializeField]
	private Number playCount;
	[SerializeField]
	private Number goalCount;
	[SerializeField]
	private UISprite cName;
	[SerializeField]
	private UILabel cLabel;
	[SerializeField]
	private GameObject chara;
	
	[SerializeField]
	private GameObject rewardBtn;
	
	private void Start() {
		if(Application.platform == RuntimePlatform.Android) {	
			rewardBtn.SetActive(true);
		} else {
			rewardBtn.SetActive(false);
		}
	}
	
	void OnEnable() {
		// Level is 1-based and the index is capped at 9, so only the first ten slots follow level:
		// level 4 gives index 3, level 15 gives 9.
		int level = Mathf.Min(GameManager.Instance.getLevel() - 1, 9);
		if(level != tempNum) {
			// The range includes tempNum itself; names use the 1-based number padded to two
			// digits, so index 3 becomes "thumbnail_c04".
			for(int i = tempNum; i <= level; i++) {
				grid.GetChild(i).GetComponent<BoxCollider>().enabled = true;
				names[i].spriteName = string.Format("thumbnail_c{0:d2}_n", i + 1);
				icons[i].spriteName = string.Format("thumbnail_c{0:d2}", i + 1);
				
				// Resize after the name change so each sprite takes its new art's pixel size.
				names[i].MakePixelPerfect();
				icons[i].MakePixelPerfect();
			}
			tempNum = level;
		}
		
		// getChara is 1-based; ChangeMarkPosition subtracts one to find the grid child.
		ChangeMarkPosition(GameManager.Instance.getChara());
		// 秘密キャラがまだ表示されていなかったら
		if(!secretFlag && GameManager.Instance.getQuestClearCount() >= 64) {
			secretFlag = true;
			names[10].spriteName = "thumbnail_c11_n";
			icons[10].spriteName = "thumbnail_c11";
			
			names[10].MakePixelPerfect();
			icons[10].MakePixelPerfect();
		}
	}
	
	public void SelectChara(string number) {
		int num = int.Parse(number);
		dialog.SetActive(true);
		
		playCount.setNumber(GameManager.Instance.getPlayCount(num));
		goalCount.setNumber(GameManager.Instance.getGoalCount(num));
		
		// Picking the same character again only sends Wink; counts were already refreshed above,
		// but name, text and model stay as they are.
		if(selectTemp == num) {
			chara.SendMessage("Wink");
			return;
		}
		cName.spriteName = string.Format("thumbnail_c{0:d2}_n", num);
		cName.MakePixelPerfect();
		// cTexts is 0-based while character numbers start at 1.
		cLabel.text = GameManager.Instance.cTexts[num - 1];
		chara.SendMessage("ChangCharacter", num);
		selectTemp = num;
	}
	public void ChangeCharacter() {
		GameManager.Instance.setChara(selectTemp);
		ChangeMarkPosition(selectTemp);
		
		HideDialog();
	}
	private void ChangeMarkPosition(int number) {
		// The mark sits on grid child number - 1 and is then raised 10 units.
		selectMark.position = grid.GetChild (number - 1).position;
		selectMark.addLocalPositionY(10);
	}
	
	public void ChangeSecretCharacter() {
		// Before the reveal the secret slot shows GameManager's Complete dialog instead of opening
		// character 11.
		if(secretFlag) {
			SelectChara("11");
		} else {
			GameManager.Instance.dialog.Complete();
		}
	}
	
	public void HideDialog() {
		dialog.SetActive(false);
	}
}
