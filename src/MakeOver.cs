/*
 * Drives a decoration shop screen (item preview, thumbnails with lock overlays, buying with coins,
 * applying the chosen item) plus a separate wall color and photo picker. ShowDecorations parses
 * category and item from a sprite name, then ChangeViewSprite shows the select view for unlocked
 * items or the buy view for locked ones. The fields type, number and buyNumber carry the choice
 * between button callbacks until SelectClose or BuyChange commits it through GameManager. The wall
 * picker keeps pending values in tempWallColor and tempWallPhoto until ChangeWallType commits
 * both.
 */
using UnityEngine;

public class MakeOver : MonoBehaviour {
	[SerializeField]
	private Number myCoin;
	[SerializeField]
	private Number price;
	
	[HideInInspector]
	public int type;
	/// <summary>
	/// Item index within type that SelectClose commits; only set for unlocked items or by
	/// BuyChange.
	/// </summary>
	private int number;
	/// <summary>
	/// Locked item shown in the buy view; Buy charges decoPrice[type][buyNumber].
	/// </summary>
	private int buyNumber;
	
	[SerializeField]
	private Transform selectedMark;
	[SerializeField]
	private Transform selectMark;
	[SerializeField]
	private Transform grid;
	
	[SerializeField]
	private UISprite view;
	[SerializeField]
	private UISprite defThumbnail;
	[SerializeField]
	private UISprite[] thumbnail;
	[SerializeField]
	private GameObject[] locks;
	
	[SerializeField]
	private GameObject frame;
	[SerializeField]
	private GameObject wallPaper;
	[SerializeField]
	private GameObject background;
	[SerializeField]
	private GameObject dText;
	[SerializeField]
	private GameObject subtitle;
	
	[SerializeField]
	private GameObject thumbnailView;
	[SerializeField]
	private GameObject BuyView;
	[SerializeField]
	private UILabel itemDescript;
	
	[SerializeField]
	private UILabel catBalloon;
	
	[SerializeField]
	private GameObject anchorR;
	
	[SerializeField]
	private Number compNum;
	
	/// <summary>
	/// The preview is fitted into a 190 box and thumbnails into a 145 box.
	/// </summary>
	private int maxWidth = 190;
	private int maxHeight = 190;
	private int maxSWidth = 145;
	private int maxSHeight = 145;
	
	[SerializeField]
	// 家具と壁紙の値段
	private int[][] decoPrice = new int[][] 
													{ new int[]{ 0 },
													  new int[]{ 0, 3000, 3000, 3000, 3000 },
													  new int[]{ 0, 2000, 2000, 2000, 2000 },
													  new int[]{ 0, 4200, 4200, 4200, 4200 },
													  new int[]{ 0, 2800, 2800, 2800, 2800 },
													  new int[]{ 0, 2400, 2400, 4800, 4800 },
													  new int[]{ 0, 3600, 3600, 3600, 3600 },
													  new int[]{ 0, 2400, 2400, 2400, 2400 },
													  new int[]{ 0, 2400, 2400, 2400, 2400 },
													  new int[]{ 0, 4800, 4800, 8000, 8000 },
													  new int[]{ 0, 1800, 1800, 1800, 1800 },
													  new int[]{ 0, 4200, 4200, 4200, 4200 }
													};
	
	void OnEnable() {
		// Every enable starts from the closed layout.
		CloseMakeOver();
	}
	
	void Start() {
		SetPercent();
	}
	
	public void ShowDecorations(string spriteName) {
		anchorR.SetActive(false);
		frame.SetActive(true);
		background.SetActive(true);
		dText.SetActive(false);
		subtitle.SetActive(true);
		
		// Same sprite already previewed: only the layout is toggled, nothing is reparsed.
		if(view.spriteName.Equals(spriteName)) {
			return;
		}
		
		Debug.Log("spriteName : " + spriteName);
		
		int nameLength = spriteName.Length;
		// 分類を取得
		type = int.Parse(spriteName.Substring(nameLength - 4, 2));
		// 額縁や壁紙のタグ番号を取得
		number = int.Parse(spriteName.Substring(nameLength - 1, 1));
		
		// Grid child order must match item numbers, since ChangeViewSprite parses the child's
		// name.
		ChangeViewSprite(grid.GetChild(number));
		// Runs after ChangeViewSprite, which moves selectMark only for unlocked items.
		selectedMark.position = selectMark.position;
		
		// Stored as passed so the early-return check above compares against this name on the next
		// call.
		view.spriteName = spriteName;
		
		ChangeThumbnail();
	}
	
	/// <summary>
	/// アイテムが変更されたとき用のサムネ変更処理
	/// </summary>
	private void ChangeThumbnail() {
		// locks and thumbnail map to items 1 upward; item 0 uses defThumbnail.
		int i = 1;
		foreach(GameObject l in locks) {
			l.SetActive(!GameManager.Instance.getMyDecoAnlock(type, i++));
		}
		i = 1;
		foreach(UISprite thum in thumbnail) {
			thum.spriteName = string.Format("decoration{0:d2}_{1:d}", type, i++);
			thum.MakePixelPerfect();
			// Fit the longer side to 145 keeping aspect: a 300x100 sprite has ratio 3, giving 145
			// wide by RoundToInt(48.33) = 48 high.
			if(thum.width > thum.height) {
				float ratio = thum.aspectRatio;
				
				thum.width = maxSWidth;
				thum.height = Mathf.RoundToInt(maxSWidth / ratio);
			} else {
				float ratio = thum.aspectRatio;
				
				thum.height = maxSHeight;
				thum.width = Mathf.RoundToInt(maxSHeight * ratio);
			}
		}
		// Only these four categories have an item 0 image; the others show "set_no_txt".
		if (type == 2 || type == 6 || type == 9 || type == 10) {
			defThumbnail.spriteName = string.Format("decoration{0:d2}_{1:d}", type, 0);
			defThumbnail.MakePixelPerfect();
			if(defThumbnail.width > defThumbnail.height) {
				float ratio = defThumbnail.aspectRatio;
				
				defThumbnail.width = maxSWidth;
				defThumbnail.height = Mathf.RoundToInt(maxSWidth / ratio);
			} else {
				float ratio = defThumbnail.aspectRatio;
				
				defThumbnail.height = maxSHeight;
				defThumbnail.width = Mathf.RoundToInt(maxSHeight * ratio);
			}
		} else {
			defThumbnail.spriteName = "set_no_txt";
			defThumbnail.MakePixelPerfect();
		}
	}
	
	/// <summary>
	/// View画像の変更とそれぞれの画面処理
	/// </summary>
	public void ChangeViewSprite(Transform tr) {
		// Child name must be an integer item number.
		int num = int.Parse(tr.name);
		
		// アンロック済みなら (モザイク解除)
		if(GameManager.Instance.getMyDecoAnlock(type, num)) {
			Debug.Log ("ANLOCK : " + num);
			
			number = num;
			selectMark.position = tr.position;
			
			ShowSelectView();
			// Item 0 of the four categories with a default item gets fixed balloon text instead of
			// parameter text.
			if((type == 2 || type == 6 || type == 9 || type == 10) && num == 0) {
				catBalloon.text = "この家具には特殊効果がないようですぞ";
			} else {
				catBalloon.text = GameManager.Instance.getDecoParamText(type, num);
			}
		} 
		// アンロックされていなかったら
		else {
			Debug.Log("LOCK : " + num);
			buyNumber = num;
			ShowBuyView();
		}
		// The preview shows the item whether locked or not, replacing the name ShowSelectView set
		// from number.
		view.spriteName = string.Format("decoration{0:d2}_{1:d}", type, num);
		view.MakePixelPerfect();
		if(view.width > view.height) {
			float ratio = view.aspectRatio;
			
			view.width = maxWidth;
			view.height = Mathf.RoundToInt(maxWidth / ratio);
		} else {
			float ratio = view.aspectRatio;
			
			view.height = maxHeight;
			view.width = Mathf.RoundToInt(maxHeight * ratio);
		}
	}
	
	/// <summary>
	/// 選択画面表示
	/// </summary>
	private void ShowSelectView() {
		view.spriteName = string.Format("decoration{0:d2}_{1:d}", type, number);
		thumbnailView.SetActive(true);
		BuyView.SetActive(false);
		
		// Moves the preview's parent: left for the select view, centered and higher for the buy
		// view.
		view.transform.parent.localPositionXY(-170, 50);
	}
	
	/// <summary>
	/// 購入画面表示
	/// </summary>
	private void ShowBuyView() {
		thumbnailView.SetActive(false);
		BuyView.SetActive(true);
		
		itemDescript.text = GameManager.Instance.getDecoParamText(type, buyNumber);
		
		myCoin.setNumber(GameManager.Instance.getMyCoin());
		price.setNumber(decoPrice[type][buyNumber]);
		
		view.transform.parent.localPositionXY(0, 70);
	}
	
	/// <summary>
	/// 選択を終了し、家具と壁紙の書き換えを行う(SelectViewのみ)
	/// </summary>
	public void SelectClose() {
		// selectedMark tracks the item actually applied, selectMark the one being browsed.
		selectedMark.position = selectMark.position;
		GameManager.Instance.changeUseDeco(type, number);
		CloseMakeOver();
	}
	
	/// <summary>
	/// アイテムの購入処理
	/// </summary>
	public void Buy() {
		// On success the completion percent, view and lock overlays are refreshed and a "Buy"
		// event with the item number is sent; ShowSelectView still uses number, which only
		// BuyChange sets to buyNumber.
		if(GameManager.Instance.buyMyDeco(type, buyNumber, decoPrice[type][buyNumber])) {
			SetPercent();
			ShowSelectView();
			ChangeThumbnail();
			GameManager.Instance.dialog.BuySuccess();
			GAEvent buyEvent = new GAEvent("Buy", "家具" + buyNumber);
			GoogleAnalytics.instance.Add(buyEvent);
			GoogleAnalytics.instance.Dispatch();
		} else {
			ShowSelectView();
			GameManager.Instance.dialog.BuyFailed();
		}
	}
	
	/// <summary>
	/// 購入かどうかの確認後 (Buyボタンのみ)
	/// </summary>
	public void BuyChange() {
		Debug.Log ("BuyChange : " + buyNumber);
		// Copy the bought item into number so SelectClose applies it rather than the previous
		// choice.
		number = buyNumber;
		SelectClose();
	}
	
	/// <summary>
	/// コンプリート率表示
	/// </summary>
	private void SetPercent() {
		compNum.setNumber(GameManager.Instance.completePercent());
	}
	
	/// <summary>
	/// 購入誓う時の確認画面
	/// </summary>
	public void CancelBuy() {
		ShowSelectView();
	}
	
	/// <summary>
	/// リフォーム画面を閉じる
	/// </summary>
	public void CloseMakeOver() {
		anchorR.SetActive(true);
		frame.SetActive(false);
		wallPaper.SetActive(false);
		background.SetActive(false);
		dText.SetActive(true);
		subtitle.SetActive(false);
	}
	
	/// <summary>
	/// Pending wall choices, starting at 0; ChangeWallType commits them.
	/// </summary>
	private int tempWallColor;
	private int tempWallPhoto;
	
	[SerializeField]
	private UISprite designCenter;
	[SerializeField]
	private UISprite designLeft;
	[SerializeField]
	private UISprite designRight;
	
	[SerializeField]
	private UISprite bgFront;
	[SerializeField]
	private UISprite bottom;
	
	[SerializeField]
	private Transform wSelectedMark1;
	[SerializeField]
	private Transform wSelectMark1;
	[SerializeField]
	private Transform wSelectedMark2;
	[SerializeField]
	private Transform wSelectMark2;
	
	[SerializeField]
	private Transform wGrid;
	
	public void ShowWallPaper() {
		int wallColor = GameManager.Instance.getWallColor();
		int wallPhoto = GameManager.Instance.getWallPhoto();
		
		// Grid children are named "w" plus color and "p" plus photo.
		Transform t1 = wGrid.FindChild("w" + wallColor);
		Transform t2 = wGrid.FindChild("p" + wallPhoto);

		wallPaper.SetActive(true);
		background.SetActive(true);
		dText.SetActive(false);
		
		ChangeWallColor(t1);
		ChangeWallPhoto(t2);
	}
	
	public void ChangeWallColor(Transform tr) {
		// The value comes from the tag, not the name, so each tag must be an integer string.
		int num = int.Parse(tr.tag);
		// Same value as pending: the mark is not moved and sprites are not reapplied, including
		// when a stored 0 meets the initial 0.
		if(tempWallColor == num) {
			return;
		}
		tempWallColor = num;
		wSelectMark1.position = tr.position;
		SelectWallColor(num);
	}
	
	public void ChangeWallPhoto(Transform tr) {
		int num = int.Parse(tr.tag);
		if(tempWallPhoto == num) {
			return;
		}
		tempWallPhoto = num;
		Debug.Log("select photo : " + num);
		wSelectMark2.position = tr.position;
		SelectWallPhoto(num);
	}
	
	private void SelectWallColor(int color) {
		designLeft.spriteName = "design_pattern" + color;
		designRight.spriteName = "design_pattern" + color;
		designCenter.spriteName = "design_pattern" + color;
		bottom.spriteName = "design_bottom" + color;
	}
	
	private void SelectWallPhoto(int photo) {
		// Photo 0 hides the front layer instead of choosing a sprite.
		if(photo == 0) {
			bgFront.gameObject.SetActive(false);
		} else {
			bgFront.gameObject.SetActive(true);
			bgFront.spriteName = "BgFrontType" + photo;
		}
	}
	
	public void ChangeWallType() {
		// Commit both pending values and move the applied marks to match.
		wSelectedMark1.position = wSelectMark1.position;
		wSelectedMark2.position = wSelectMark2.position;
		GameManager.Instance.changeUseWallColor(tempWallColor);
		GameManager.Instance.changeUseWallPhoto(tempWallPhoto);
		CloseMakeOver();
	}
}
