/*
 * Each time the object is enabled, fills a status dialog from GameManager with the character,
 * level, experience, enemy and coin figures, life refill time and bonuses. The work runs as a
 * coroutine started by its name, which is needed because it waits a frame first.
 */
using System.Collections;
using UnityEngine;

public class dState : MonoBehaviour
{
	[SerializeField]
	private GameObject chara;
	[SerializeField]
	private UISprite expBar;//経験値バー

	[SerializeField]
	private GameObject coin;
	[SerializeField]
	private GameObject hart;
	[SerializeField]
	private GameObject enemy;

	[SerializeField]
	private UILabel lv;
	[SerializeField]
	private UILabel exp;
	[SerializeField]
	private UILabel next;

	[SerializeField]
	private Number enemys;
	[SerializeField]
	private Number dropCoins;
	[SerializeField]
	private Number enemyTime;
	[SerializeField]
	private Timer hartTime;

	[SerializeField]
	private Number coinBonus;
	[SerializeField]
	private Number knockBonus;
	[SerializeField]
	private Number expBonus1;
	[SerializeField]
	private Number expBonus2;

	void OnEnable ()
	{
		StartCoroutine ("ShowDialog");
	}

	private IEnumerator ShowDialog ()
	{

		// Reads nothing until the end of the current frame, after the other objects enabled in
		// this frame have run their hooks.
		yield return new WaitForEndOfFrame ();
		// SendMessage calls ChangCharacter on any component of chara's object that defines it,
		// passing the current character.
		chara.SendMessage ("ChangCharacter", GameManager.Instance.getChara ());
		// The level is capped at 10 and padded to two digits: 3 shows "Lv.03", and 12 shows
		// "Lv.10".
		lv.text = string.Format ("Lv.{0:d2}", Mathf.Min (GameManager.Instance.getLevel (), 10));
		exp.text = string.Format ("{0}/{1}", GameManager.Instance.getMyExp (), GameManager.Instance.getNeedExp ());
		next.text = GameManager.Instance.getRemainExp ().ToString ();

		// The float casts keep the fraction: 30 of 120 fills a quarter instead of dividing as
		// integers to 0.
		expBar.fillAmount = (float)GameManager.Instance.getMyExp () / (float)GameManager.Instance.getNeedExp ();

		enemys.setNumber (GameManager.Instance.getMaxEnemy ());
		dropCoins.setNumber (GameManager.Instance.getDropCoins ());
		enemyTime.setNumber (GameManager.Instance.getEnemyTime ());
		// Timer shows the value as minutes and seconds, so 125 appears as 02:05 digits.
		hartTime.setTime (GameManager.Instance.getLifeNeedTime ());

		coinBonus.setNumber (GameManager.Instance.getCoinBonus ());
		knockBonus.setNumber (GameManager.Instance.getKnockBonus ());
		expBonus1.setNumber (GameManager.Instance.getExpBonus1 ());
		expBonus2.setNumber (GameManager.Instance.getExpBonus2 ());

	}
}
