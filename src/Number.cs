/*
 * Shows an integer with a row of digit sprites cloned from the first child. In Awake,
 * figureLength-1 copies are placed, slot i at (x − (width+padding))·i, so with the first digit at
 * x = 0 each copy sits one step further left. Slot 0 holds the ones digit. setNumber leaves unused
 * slots blank, and setCount zero-pads to full width. A number with more digits shows as all nines.
 */
using UnityEngine;
using System;
using System.Linq;

public class Number : MonoBehaviour {

	[SerializeField] UISprite num;
	[SerializeField] float width;
	[SerializeField] float padding;
	[SerializeField] int debugNum;
	[SerializeField] bool countFlag;
	[SerializeField] int figureLength;
	[SerializeField] UISprite[] nums;
	
	void Awake()
	{
		//数字を表示する
		num=transform.GetChild(0).GetComponent<UISprite>();
		width = num.width;

		if(countFlag)
		{
			//アイテム獲得数・距離表示用
			nums=new UISprite[figureLength];
			nums[0]=num;
			for(int i=1;i<figureLength;i++)
			{
				GameObject newNum=Instantiate(num.gameObject) as GameObject;
				newNum.transform.parent=transform;
				newNum.transform.localPositionXYZ((num.transform.localPosition.x - (width+padding))*i,num.transform.localPosition.y,0);
				newNum.transform.setScaleXY(1);
				nums[i]=newNum.GetComponent<UISprite>();
			}
			setCount(debugNum);
		}
		else{
			//スコア表示用
			nums=new UISprite[figureLength];
			nums[0]=num;
			for(int i=1;i<figureLength;i++)
			{
				GameObject newNum=Instantiate(num.gameObject) as GameObject;
				newNum.transform.parent=transform;
				newNum.transform.localPositionXYZ((num.transform.localPosition.x - (width+padding))*i,num.transform.localPosition.y,0);
				newNum.transform.setScaleXY(1);
				nums[i]=newNum.GetComponent<UISprite>();
			}

			setNumber(debugNum);
		}
	}

	//任意の数で再生成
	public void setNumber(int number)
	{
		string numStr=Math.Min(number, (int)Math.Pow(10, figureLength) - 1).ToString();

		int index=0;

		// Each character fills the next slot.
		foreach (char c in numStr.Reverse())
		{
			nums[index++].spriteName=c.ToString();
		}

		while(index<figureLength)
		{
			nums[index++].spriteName="clear";
		}

	}

	//アイテム取得数や距離表示用
	public void setCount(int number)
	{
		// E.g. figureLength 4 and 42 give "0042", so all slots are always written.
		string numStr=Math.Min(number, (int)Math.Pow(10, figureLength) - 1).ToString("d"+ figureLength);

		int index=0;

		foreach (char c in numStr.Reverse())
		{
			nums[index++].spriteName=c.ToString();
		}
	}

}
