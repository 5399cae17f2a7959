/*
 * Shows a count of seconds as MMSS digit sprites, from the last digit backwards: 125 gives "0205",
 * so nums[0] shows 5 and nums[3] shows 0.
 */
using System;
using UnityEngine;
using System.Linq;

public class Timer : MonoBehaviour
{
	[SerializeField]
	private UISprite[] nums;
	
	public void setTime (int time)
	{
		var minute = time / 60;
		var second = time % 60;
		
		string text = string.Format ("{0:00}{1:00}", minute, second);
		int index = 0;

		foreach (var num in text.ToCharArray().Reverse()) {
			nums [index++].spriteName = num.ToString ();
		}
	}
}
