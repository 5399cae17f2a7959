/*
 * Sets each child button's decoration sprite from the variant GameManager has chosen, and hides
 * children whose entry in getUseDecos is 0. Child order matters, because child i maps to
 * decoration number i + 1.
 */
using UnityEngine;

public class Decorations : MonoBehaviour {
	
	void Start () {
		ChangeDecorations ();
		ChangeDecoNotActive ();
	}
	
	private void ChangeDecorations () {
		int count = 1;
		foreach (Transform child in transform) {
			UIButton btn = child.GetComponent <UIButton> ();
			int use = SingletonMonoBehaviourFast<GameManager>.Instance.getUseDeco (count);
			// For example, count 3 with variant 1 gives decoration03_1.
			btn.normalSprite = string.Format ("decoration{0:d2}_{1:d}", count, use);
			child.GetChild (0).GetComponent <UISprite> ().MakePixelPerfect ();
			count++;
		}
	}
	
	public void ChangeDecoActive () {
		int a = 0;
		foreach (int value in  SingletonMonoBehaviourFast<GameManager>.Instance.getUseDecos ()) {
			if (value == 0) {
				transform.GetChild (a - 1).gameObject.SetActive (true);
			}
			a++;
		}
	}
	
	public void ChangeDecoNotActive () {
		int a = 0;
		foreach (int value in  SingletonMonoBehaviourFast<GameManager>.Instance.getUseDecos ()) {
			if (value == 0) {
				// The entry at position a maps to child a - 1; positions 2, 6, 9 and 10 stay
				// visible even when their entry is 0.
				if (a != 2 && a != 6 && a != 9 && a != 10) {
					transform.GetChild (a - 1).gameObject.SetActive (false);
				}
			}
			a++;
		}
	}
	
	/// <summary>
	/// Refreshes a single button, where type is the 1-based decoration number.
	/// </summary>
	public void ChangeDecoration (int type) {
		UIButton btn = transform.GetChild (type - 1).GetComponent <UIButton> ();
		btn.normalSprite = string.Format ("decoration{0:d2}_{1:d}", type, SingletonMonoBehaviourFast<GameManager>.Instance.getUseDeco (type));
		btn.transform.GetChild (0).GetComponent <UISprite> ().MakePixelPerfect ();
	}
}
