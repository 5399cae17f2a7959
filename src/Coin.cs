/*
 * A collectible coin. Enabling it resets alpha and the collider and starts an 8 s wait followed by
 * a fade to hidden. GetCoin stops the fade and moves the coin along movePath toward the point
 * stored by SetTargetPosition.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Coin : MonoBehaviour {
	[SerializeField]
	private Vector3[] movePath;
	[SerializeField]
	private Transform myTrans;
	[SerializeField]
	private UISprite mySp;
	[SerializeField]
	private Animation anime;
	
	private void SetTargetPosition (Vector3 vec) {
		movePath[1] = vec;
		gameObject.SetActive (false);
	}
	
	void OnEnable () {
		mySp.alpha = 1;
		GetComponent<Collider2D> ().enabled = true;
		StartCoroutine ("FadeOut");
	}
	
	void OnDisable () {
		anime.Stop ();
		iTween.Stop (gameObject);
		myTrans.setScaleXY (1);
	}
	
	void GetCoin () {
		StopCoroutine ("FadeOut");
		GetComponent<Collider2D> ().enabled = false;
		// The start point is the sum scaled by 0.75; for example, position (2,0,0) and target
		// (0,4,0) give (1.5,3,0).
		movePath [0] = (myTrans.position + movePath [1]) * 0.75f;
		anime.Play ("coinMoveEffect");
		iTween.MoveTo (gameObject, iTween.Hash ("path", movePath, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}
	
	private IEnumerator FadeOut () {
		yield return new WaitForSeconds (8f);
		// Alpha drops by 0.1 every 0.1 s, so a fully visible coin takes about one second to hide.
		while (mySp.alpha > 0) {
			mySp.alpha -= 0.1f;
			yield return new WaitForSeconds (0.1f);
		}
		gameObject.SetActive (false);
	}
}
