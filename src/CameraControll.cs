/*
 * After MoveOk, each LateUpdate, which runs after every Update, moves the camera toward the
 * player's local y plus offsetY.
 */
using UnityEngine;

public class CameraControll : MonoBehaviour
{
	[SerializeField]
	Transform player;
	[SerializeField]
	float offsetY;//プレイヤーからのずれ

	bool moveFlag=false;

	public void MoveOk()
	{
		moveFlag=true;
	}

	void LateUpdate()
	{
		if(!moveFlag)
		{
			return;
		}

		transform.localLerpMoveY(player.localPosition.y+offsetY);
	}
}
