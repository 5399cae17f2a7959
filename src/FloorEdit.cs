/*
 * Lays a floor whose left edge is its position, with the collider and sprite centred over its
 * width. Once set, it calls mo.Respawn a single time when its right edge passes the left side of
 * the camera view.
 */
using UnityEngine;

public class FloorEdit : MonoBehaviour
{
	[SerializeField]
	MoveObjects mo;
	[SerializeField]
	BoxCollider2D box;
	[SerializeField]
	UISprite sprite;//子、床の中心に置く

	float width;
	bool respawnFlag=false;//画面外に出たら一度だけRespawn

	//size枚の床をxからx+size*100までyの高さに敷く
	public void ReSet(int size, float x, float y)
	{
		width=size*100;
		transform.localPositionXY(x,y);
		box.size=new Vector2(width,box.size.y);
		box.offset=new Vector2(width/2,box.offset.y);
		sprite.width=size*100;
		sprite.transform.localPositionX(width/2);
		respawnFlag=true;
	}

	void Update()
	{
		if(!respawnFlag)
		{
			return;
		}

		// Width is in local units, so it is scaled to world units. For example, size 3 gives width
		// 300, and with lossyScale 0.01 the right edge is x plus 3.
		float right=transform.position.x+width*transform.lossyScale.x;
		if(right<Camera.main.ScreenToWorldPoint(Vector3.zero).x)
		{
			respawnFlag=false;
			mo.Respawn();
		}
	}
}
