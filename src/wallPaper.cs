/*
 * On enable, unlocks difficulty buttons by level. From level 4 the normal label hides and its
 * collider and button turn on, and from level 7 hard follows.
 */
using UnityEngine;


public class wallPaper : MonoBehaviour
{
	[SerializeField]
	private UIButton normal;
	[SerializeField]
	private UIButton hard;

	[SerializeField]
	private BoxCollider normalBox;
	[SerializeField]
	private BoxCollider hardBox;

	[SerializeField]
	private GameObject normalLabel;
	[SerializeField]
	private GameObject hardLabel;


	void OnEnable ()
	{		
		// Once the hard label is inactive, both levels are already unlocked and nothing more is
		// done.
		if (!hardLabel.activeSelf)
			return;
		if (GameManager.Instance.getLevel () < 4)
			return;
		normalLabel.SetActive (false);
		normalBox.enabled = true;
		normal.OnEnabled ();

		if (GameManager.Instance.getLevel () < 7)
			return;
		hardLabel.SetActive (false);
		hardBox.enabled = true;
		hard.OnEnabled ();
	}



}
