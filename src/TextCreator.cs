/*
 * Converts a draft dialogue script into JSON text and logs it. Start loads the Draft asset for
 * number into DraftData records. For each record, it takes the speaker from TalkPosi and maps the
 * left and right names to numeric codes. When the left name is ミカ and Type is set,
 * CharaRecognition sets the portrait fields. Each record adds one object to totalText.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;


public class TextCreator : MonoBehaviour
{
	[SerializeField]
	int number;

	List<DraftData> draftData;

	string totalText;

	/// <summary>
	/// Only cEye starts with a value, and none of the three is reset between records, so a record
	/// keeps the portrait fields from the last one CharaRecognition set; null cType or cFace format
	/// as empty.
	/// </summary>
	string cType, cFace, cEye = "false";

	string speakerName;
	string left;
	string right;
	string grayout;

	void Start ()
	{
		totalText = "[";

		LoadDraftData ();

		foreach (DraftData data in draftData) {
			grayout = data.TalkPosi;

			switch (grayout) {
			case "1":
				speakerName = data.LeftName;
				break;
			case "2":
				speakerName = data.RightName;
				break;
			case "3":
				speakerName = "";
				break;
			}

			// A name matching no case leaves left from the previous record; right and speakerName
			// behave the same.
			switch (data.LeftName) {
			case "":
				left = "0";
				break;
			case "ミカ":
				left = "1";
				if (!string.IsNullOrEmpty (data.Type)) {
					CharaRecognition (data.Type);
				}
				break;
			case "シンゴ":
				left = "2";
				break;
			case "???":
			case "謎のおばあさん":
				left = "3";
				break;
			case "???2":
			case "アカネ":
				left = "4";
				break;
			case "カズ":
				left = "5";
				break;
			}

			switch (data.RightName) {
			case "":
				right = "0";
				break;
			case "シンゴ":
				right = "2";
				break;
			case "???":
			case "謎のおばあさん":
				right = "3";
				break;
			case "???2":
			case "アカネ":
				right = "4";
				break;
			case "カズ":
				right = "5";
				break;
			}


			// cEye goes in unquoted, so "true" or "false" become JSON booleans.
			totalText += "\n{" + string.Format("\"cLeft\":\"{0}\",\"cType\":\"{1}\",\"cFace\":\"{2}\",\"cEye\":{3},\"cRight\":\"{4}\",\"grayout\":\"{5}\",\"mName\":\"{6}\",\"message\":\"{7}\"", left, cType, cFace, cEye, right, grayout, speakerName, data.Message) + "},";
		}
		totalText += "\n]";
		Debug.Log (totalText);
	}

	void CharaRecognition (string num)
	{
		switch (num) {
		case "1-1":
			cType = "a1";
			cFace = "1";
			cEye = "true";
			break;
		case "1-2":
			cType = "a1";
			cFace = "1";
			cEye = "false";
			break;
		case "1-3":
			cType = "a1";
			cFace = "2";
			cEye = "true";
			break;
		case "1-4":
			cType = "a1";
			cFace = "3";
			cEye = "false";
			break;
		case "1-5":
			cType = "a2";
			cFace = "3";
			cEye = "false";
			break;
		case "1-6":
			cType = "b";
			cFace = "";
			cEye = "false";
			break;
		}
	}

	void LoadDraftData ()
	{
		// For example, number 3 loads Resources/Draft/Draft3 as a TextAsset.
		string target = "Draft" + number;
		TextAsset json = Instantiate (Resources.Load ("Draft/" + target))as TextAsset;
		draftData = new List<DraftData> ();
		draftData.AddRange (JsonMapper.ToObject<DraftData[]> (json.text));
		Debug.Log ("LoadDraftData : " + target);
	}
}
