/*
 * Shows the end-of-game result: character art, play and goal counts, and earned experience and
 * coins with bonus badges. ShowResult stores the clear flag, then activates the object, which runs
 * OnEnable. OnEnable reads bonuses from GameManager, sets badge digits and passes ShowAnimation to
 * GameManager.LoadingEnd, and ShowAnimation computes and shows the totals.
 */
using UnityEngine;

public class Result : MonoBehaviour {
	
	[SerializeField]
	private GameObject ui;
	[SerializeField]
	private UISprite nameSp;
	[SerializeField]
	private UISprite charaSp;
	[SerializeField]
	private GameObject cBalloon;
	[SerializeField]
	private Number play;
	[SerializeField]
	private Number goal;
	[SerializeField]
	private Number exp;
	[SerializeField]
	private Number coin;
	[SerializeField]
	private GameObject expBonus1;
	[SerializeField]
	private GameObject expBonus2;
	[SerializeField]
	private GameObject expBnousC;
	[SerializeField]
	private GameObject coinBonus1;
	[SerializeField]
	private GameObject CoinBonusC;
	[SerializeField]
	private UISprite expPercent10;
	[SerializeField]
	private UISprite expPercent100;
	[SerializeField]
	private UISprite expPlus1;
	[SerializeField]
	private UISprite expPlus10;
	[SerializeField]
	private UISprite coinPlus1;
	[SerializeField]
	private UISprite coinPlus10;
	[SerializeField]
	private UISprite clearExpPercent10;
	[SerializeField]
	private UISprite clearCoinPercent10;
	/// <summary>
	/// Inspector values here are overwritten from GameManager in OnEnable.
	/// </summary>
	[SerializeField]
	private int eBonus1;
	[SerializeField]
	private int eBonus2;
	[SerializeField]
	private int cBonus;
	[SerializeField]
	private int[] clearBonus;

	[HideInInspector]
	public int sumExp;
	public int sumCoin;
	
	// クエストクリア
	private bool clear;
	
	/// <summary>
	/// Result表示
	/// </summary>
	/// <param name="clearFlag">クリアしたかどうか</param>
	public void ShowResult(bool clearFlag) {
		// Set before activation because OnEnable reads clear.
		clear = clearFlag;
		
		gameObject.SetActive(true);
		
		// リザルト画面のキャラ
		charaSp.spriteName = string.Format("kekka_c{0:d2}", GameManager.Instance.getChara());
		nameSp.spriteName = string.Format("kekka_n{0:d2}", GameManager.Instance.getChara());
		
		cBalloon.SetActive(GameManager.Instance.PlayAchive());
	}

	void OnEnable() {
		cBonus = GameManager.Instance.getCoinBonus();
		eBonus1 = GameManager.Instance.getExpBonus1();
		eBonus2 = GameManager.Instance.getExpBonus2();
		
		if(cBonus == 0) {
			coinBonus1.SetActive(false);
		} else {
			coinBonus1.SetActive(true);
			// A bonus is shown as two digit sprites: 25 gives ones "bonus_num5" and tens
			// "bonus_num2".
			coinPlus1.spriteName = string.Format("bonus_num{0}", cBonus % 10);
			coinPlus10.spriteName = string.Format("bonus_num{0}", cBonus / 10);
		}
		
		if(eBonus1 == 0) {
			expBonus1.SetActive(false);
		} else {
			expBonus1.SetActive(true);
			expPlus1.spriteName = string.Format("bonus_num{0}", eBonus1 % 10);
			expPlus10.spriteName = string.Format("bonus_num{0}", eBonus1 / 10);
		}
		
		if(eBonus2 == 0) {
			expBonus2.SetActive (false);
		} else {
			expBonus2.SetActive (true);
			
			// Above 50 the badge shows digit 0 plus the hundreds sprite; otherwise it shows digit
			// 5 without it.
			if(eBonus2 > 50) {
				expPercent10.spriteName = string.Format("bonus_num{0}", 0);
				expPercent100.gameObject.SetActive(true);
			} else {
				expPercent10.spriteName = string.Format("bonus_num{0}", 5);
				expPercent100.gameObject.SetActive(false);
			}
		}
		
		if(clear) {
			expBnousC.SetActive(true);
			CoinBonusC.SetActive(true);
			
			// Only the tens digit of the mode's clear bonus is drawn, for both experience and
			// coins.
			clearExpPercent10.spriteName = string.Format("bonus_num{0}", clearBonus[GameManager.Instance.gameMode] / 10);
			clearCoinPercent10.spriteName = string.Format("bonus_num{0}", clearBonus[GameManager.Instance.gameMode] / 10);
		} else {
			expBnousC.SetActive(false);
			CoinBonusC.SetActive(false);
		}
		
		// Totals are computed only once GameManager calls ShowAnimation.
		GameManager.Instance.LoadingEnd(ShowAnimation);
	}
	
	void OnDisable() {
		// Hiding ui here keeps it hidden on the next showing until ShowAnimation runs.
		ui.SetActive(false);
	}
	
	private void ShowAnimation() {
		ui.SetActive(true);
		
		GameManager.Instance.AdfurikunInterCall(40, 1f);
		
		play.setCount(GameManager.Instance.getPlayCount());
		goal.setCount(GameManager.Instance.getGoalCount());
			
		// Experience is ceil(eCount + eBonus1) plus ceil of eBonus2 percent of that: 40 + 5 = 45,
		// at 50% adds ceil(22.5) = 23 for 68.
		sumExp = UnityEngine.Mathf.CeilToInt(GameManager.Instance.Play.eCount + eBonus1);
		sumExp += UnityEngine.Mathf.CeilToInt(sumExp * (eBonus2 * 0.01f));
		
		// Coins get a flat bonus only; the clear bonus below is a percent of the running sum.
		sumCoin = GameManager.Instance.Play.cCount + cBonus;
		
		if(clear) {
			// Clear bonus is a percent of the sums so far: 68 experience at 20% adds ceil(13.6) =
			// 14 for 82.
			sumExp += UnityEngine.Mathf.CeilToInt(sumExp * (clearBonus[GameManager.Instance.gameMode] * 0.01f));
			sumCoin += UnityEngine.Mathf.CeilToInt(sumCoin * (clearBonus[GameManager.Instance.gameMode] * 0.01f));
		}
		
		exp.setCount(sumExp);
		coin.setCount(sumCoin);
	}
}
