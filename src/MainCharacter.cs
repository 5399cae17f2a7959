/*
 * Runs the main character's level-up sequence. Start shows the character GameManager reports.
 * LevelUP swaps in the new character and starts AnimeCheck1. AnimeCheck1 waits for the first
 * animation, then chains AnimeCheck2. AnimeCheck2 flickers the white overlay between two sprites
 * until the second animation stops. It then resets its shared fields, shows the level-up dialog
 * and advances GameManager to the next character.
 */
using UnityEngine;
using System.Collections;

public class MainCharacter : Character
{

	#region 変数
	/// <summary>
	/// Overlay sprite names for the flicker. prev is built from the character id, next from the
	/// level id.
	/// </summary>
	[SerializeField] private string prev;
	[SerializeField] private string next;
	/// <summary>
	/// Selects which sprite the next flicker step shows. When false, the overlay switches to next.
	/// </summary>
	[SerializeField] private bool changeFlag;
	[SerializeField] private UISprite white;
	[SerializeField] private Animation anime1;
	[SerializeField] private Animation anime2;
	/// <summary>
	/// Seconds until the next flicker step. AnimeCheck2 shrinks this value and then resets it to
	/// 1.0.
	/// </summary>
	[SerializeField] private float animationTime = 1.0f;
	#endregion

	#region 関数

	void Start()
	{
		ChangCharacter (SingletonMonoBehaviourFast<GameManager>.Instance.getChara ());
	}

	private void LevelUP()
	{
		// Stops any pending "Wink" invoke so it cannot fire during the sequence.
		CancelInvoke ("Wink");
		ChangCharacter( SingletonMonoBehaviourFast<GameManager>.Instance.getChara ());
		prev = "white_" + SingletonMonoBehaviourFast<GameManager>.Instance.getChara ();
		next = "white_" + SingletonMonoBehaviourFast<GameManager>.Instance.getLevel ();
		white.spriteName = prev;
		StartCoroutine ("AnimeCheck1");

	}


	IEnumerator AnimeCheck1()
	{
		anime1.gameObject.SetActive (true);

		// Polls once per frame until the first animation stops, so the two animations never
		// overlap.
		while(anime1.isPlaying){
			yield return 0;
		}
		Debug.Log ("anime1 End");

		StartCoroutine ("AnimeCheck2");
	
	}

	IEnumerator AnimeCheck2()
	{
		// chara stays disabled until the whole sequence ends.
		chara.enabled = false;

		anime2.gameObject.SetActive (true);
		// isPlaying is checked before each wait, so one more swap can still happen after the
		// animation stops during a wait.
		while(anime2.isPlaying){
			yield return new WaitForSeconds(animationTime);

			white.spriteName = changeFlag ? prev : next;
			changeFlag = !changeFlag;
			// Each step is 1.5 times faster, with a floor of 0.075 s. Example: 1.0, 0.667, 0.444,
			// 0.296, 0.198, 0.132, 0.088, then 0.075.
			animationTime = animationTime/1.5f;
			animationTime = Mathf.Max(animationTime,0.075f);
		}
		Debug.Log ("anime2 End");


		yield return new WaitForSeconds (0.5f);
		// Resets the flag and the step time so the next level-up starts at next and at 1.0 s.
		changeFlag = false;
		animationTime = 1.0f;
		anime1.gameObject.SetActive (false);
		anime2.gameObject.SetActive (false);
		SingletonMonoBehaviourFast<GameManager>.Instance.dialog.ShowLevelUPDialog ();
		SingletonMonoBehaviourFast<GameManager>.Instance.nextChara ();
		chara.enabled = true;
	}

	#endregion
}
