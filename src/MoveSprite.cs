/*
 * Moves a sprite up and down on repeating 0.05 s ticks: it adds moveSpeed until y rises past -100,
 * then subtracts it until y falls below -1000. num chooses which direction starts.
 */
using UnityEngine;

public class MoveSprite : MonoBehaviour {

	[SerializeField]
	Vector2 moveSpeed;
	[SerializeField]
	Transform myTrans;
	[SerializeField]
	int num;
	[SerializeField]
	string[] method={"MoveNormal","MoveTurn"};

	void OnEnable()
	{
		InvokeRepeating(method[num],0.1f,0.05f);
	}

	void OnDisable()
	{
		CancelInvoke();
	}

	void MoveNormal()
	{
		myTrans.addLocalPositionXY(moveSpeed);

		if(myTrans.localPosition.y>-100)
		{
			num=1;
			CancelInvoke("MoveNormal");
			InvokeRepeating("MoveTurn",0.1f,0.05f);
		}

	}

	void MoveTurn()
	{
		myTrans.addLocalPositionXY(-moveSpeed);

		if(myTrans.localPosition.y<-1000)
		{
			num=0;
			CancelInvoke("MoveTurn");
			InvokeRepeating("MoveNormal",0.1f,0.05f);
		}
	}
}
