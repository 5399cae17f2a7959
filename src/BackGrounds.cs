/*
 * Reskins the background from GameManager's wall settings: the color number picks the pattern and
 * bottom sprites, and the photo number picks or hides the front sprite. Start applies it once, and
 * ChangeWallPaper can be called again to rerun it.
 */
using UnityEngine;

public class BackGrounds : MonoBehaviour {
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
	
	void Start () {
		ChangeWallPaper ();
	}
	
	public void ChangeWallPaper () {
		int color = SingletonMonoBehaviourFast<GameManager>.Instance.getWallColor ();
		int photo = SingletonMonoBehaviourFast<GameManager>.Instance.getWallPhoto ();
		designLeft.spriteName = "design_pattern" + color;
		designRight.spriteName = "design_pattern" + color;
		designCenter.spriteName = "design_pattern" + color;
		bottom.spriteName = "design_bottom" + color;
		
		// Photo 0 hides the front layer; for example, photo 3 shows sprite BgFrontType3.
		if (photo == 0) {
			bgFront.gameObject.SetActive (false);
		} else {
			bgFront.gameObject.SetActive (true);
			bgFront.spriteName = "BgFrontType" + photo;
		}
	}
}
