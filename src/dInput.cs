/*
 * Clears the input each time the object is enabled. On submit, an exact, case-sensitive match with
 * answer asks GameManager for the top 10; otherwise the dialog's failure handler runs.
 */
using UnityEngine;
using System;

public class dInput : MonoBehaviour
{		
	[SerializeField]
	private UIInput input;
	[SerializeField]
	private string answer;

	void OnEnable ()
	{
		input.value = string.Empty;
	}

	public void OnSubMit ()
	{
		Debug.Log ("Input : " + input.value);
		if (input.value.Equals (answer)) {
			Debug.Log ("Input : OK");
			GameManager.Instance.GetTop10 ();
		} else {
			GameManager.Instance.dialog.InputFailed ();
		}
	}


}
