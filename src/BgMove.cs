/*
 * Between MoveStart and MoveStop, moves the object left by speed times frame time each frame and
 * back by width once local x reaches -width.
 */
using UnityEngine;

public class BgMove : MonoBehaviour
{
	[SerializeField]
	float speed;//1秒に動く量
	[SerializeField]
	float width;//一周の幅、ここまで動いたら戻す

	bool moveFlag=false;

	public void MoveStart()
	{
		moveFlag=true;
	}

	public void MoveStop()
	{
		moveFlag=false;
	}

	void Update()
	{
		if(!moveFlag)
		{
			return;
		}

		transform.addLocalPositionX(-speed*Time.deltaTime);
		if(transform.localPosition.x<=-width)
		{
			transform.addLocalPositionX(width);
		}
	}
}
