/*
 * Plays loading start and end animations on the attached Animation component, keeping the load
 * object active while they run, and tells GameManager when each half finishes. AutoLoading runs
 * both halves back to back with a half-second hold between them; ShowLoading and HideLoading each
 * run one half.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	
	[SerializeField]
	private GameObject load;
	
	//オートロードの場合
	public void AutoLoading() {
		StartCoroutine (AutoBlocking());
	}
	
	//ローディング表示のみ
	public void ShowLoading() {
		StartCoroutine(Blocking(true));
	}
	
	//ローディング終了
	public void HideLoading() {
		StartCoroutine(Blocking(false));
	}
	
	private IEnumerator Blocking(bool show) {
		// ローディング関係のボタン
		load.SetActive(true);
		if(show) {
			GetComponent<Animation>().CrossFade("LoadStartAnimation2");
			// Polls every frame until the crossfaded clip stops, so StartAnimeFinished fires only
			// after the animation has ended.
			while(GetComponent<Animation>().IsPlaying("LoadStartAnimation2")) {
				yield return 0;
			}
			GameManager.Instance.StartAnimeFinished();
		} else {
			GetComponent<Animation>().CrossFade("LoadEndAnimation2");
			while(GetComponent<Animation>().IsPlaying("LoadEndAnimation2")) {
				yield return 0;
			}
			GameManager.Instance.EndAnimeFinished();
		}
		load.SetActive(false);
	}
	
	private IEnumerator AutoBlocking() {
		// ローディング関係のボタン
		load.SetActive(true);
		GetComponent<Animation>().CrossFade("LoadStartAnimation2");
		while(GetComponent<Animation>().IsPlaying("LoadStartAnimation2")) {
			yield return 0;
		}
		// Extra 0.5 second hold between the start and end animations.
		yield return new WaitForSeconds(0.5f);
		GameManager.Instance.StartAnimeFinished();
		GetComponent<Animation>().CrossFade("LoadEndAnimation2");
		while(GetComponent<Animation>().IsPlaying("LoadEndAnimation2")) {
			yield return 0;
		}
		GameManager.Instance.EndAnimeFinished();
		load.SetActive(false);
	}
}
