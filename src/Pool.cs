/*
 * Keeps one Pool per template in a static dictionary, creating a GameObject that carries the pool
 * on first request. GetInstance hands out the first inactive copy, moved under the given parent.
 * If none is free, it makes a new copy while fewer than maxCount exist and returns null at the
 * limit. Copies go back to the pool by being deactivated.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pool : MonoBehaviour
{
	//テンプレートごとのプール
	static Dictionary<GameObject, Pool> pools = new Dictionary<GameObject, Pool>();

	public int maxCount;
	public int prepareCount;

	GameObject template;
	List<GameObject> objects = new List<GameObject>();

	public static Pool GetObjectPool(GameObject template)
	{
		Pool pool;
		// Unity's == treats a destroyed pool as null, so a pool whose object was destroyed is
		// replaced.
		if(!pools.TryGetValue(template, out pool) || pool == null)
		{
			pool = new GameObject(template.name + "Pool").AddComponent<Pool>();
			pool.template = template;
			pools[template] = pool;
		}
		return pool;
	}

	//空いているコピーを使う、なければmaxCountまで作る
	public GameObject GetInstance(Transform parent)
	{
		GameObject instance = null;
		foreach(GameObject obj in objects)
		{
			if(!obj.activeSelf)
			{
				instance = obj;
				break;
			}
		}

		if(instance == null)
		{
			if(objects.Count >= maxCount)
			{
				return null;
			}
			instance = Create(parent);
		}
		else if(instance.transform.parent != parent)
		{
			instance.transform.parent = parent;
		}

		instance.SetActive(true);
		return instance;
	}

	public void CreatePrepareCount(Transform parent)
	{
		// This ignores maxCount. For example, prepareCount 5 with 2 copies creates 3 more inactive
		// ones.
		while(objects.Count < prepareCount)
		{
			Create(parent).SetActive(false);
		}
	}

	public int GetActiveCount()
	{
		int count = 0;
		foreach(GameObject obj in objects)
		{
			if(obj.activeSelf)
			{
				count++;
			}
		}
		return count;
	}

	GameObject Create(Transform parent)
	{
		GameObject obj = (GameObject)Instantiate(template);
		obj.transform.parent = parent;
		obj.transform.localScale = template.transform.localScale;
		objects.Add(obj);
		return obj;
	}
}
