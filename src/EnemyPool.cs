/*
 * Recycles enemies kept as children of this object. GetInstance takes the first inactive child, or
 * clones child 0 when all are active. It then sets that child up as the given type from the
 * per-type arrays, tags it, places it and activates it. Every array needs an entry at each type
 * index used. GetActiveCount counts the active children.
 */
using UnityEngine;

public class EnemyPool : MonoBehaviour
{
	//種類ごとの見た目と当たり判定
	[SerializeField]
	Vector2[] center;
	[SerializeField]
	float[] radius;
	[SerializeField]
	Sprite[] sprite1;
	[SerializeField]
	Sprite[] sprite2;
	[SerializeField]
	int[] rate;
	[SerializeField]
	float[] scale;

	public int GetActiveCount()
	{
		int count = 0;
		foreach(Transform child in transform)
		{
			if(child.gameObject.activeSelf)
			{
				count++;
			}
		}
		return count;
	}

	public void GetInstance(int type, float x, float y)
	{
		GetInstance(type, "Enemy", x, y);
	}

	//休んでいる敵を使う、いなければ最初の敵をコピーする
	public void GetInstance(int type, string tag, float x, float y)
	{
		GameObject obj = null;
		foreach(Transform child in transform)
		{
			if(!child.gameObject.activeSelf)
			{
				obj = child.gameObject;
				break;
			}
		}

		if(obj == null)
		{
			// Needs at least one child. The clone is added after it, so child 0 stays the object
			// that is copied.
			Transform first = transform.GetChild(0);
			obj = (GameObject)Instantiate(first.gameObject);
			obj.SetActive(false); //コピーに最初の敵の移動(iTween)を引き継がせない
			obj.transform.parent = transform;
			obj.transform.localScale = first.localScale;
		}

		obj.GetComponent<TapEnemy>().ChangeType(type, center[type], radius[type], sprite1[type], sprite2[type], rate[type], scale[type]);
		obj.tag = tag;
		obj.transform.positionXY(x, y);
		obj.SetActive(true);
	}
}
