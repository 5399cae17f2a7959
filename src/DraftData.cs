/*
 * One line of draft dialogue, filled from JSON by field name.
 */
using System;

[Serializable]
public class DraftData
{
	public string LeftName;
	public string RightName;

	public string Type;
	public string TalkPosi;
	public string Message;
	public DraftData ()
	{
	}
}
