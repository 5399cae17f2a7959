/*
 * Gives each subclass T one shared static instance. The Instance getter, while the field is null,
 * searches objects with the tags in findTags and caches the first one carrying a T component,
 * logging a warning and returning null if none is found. Awake registers the first instance itself
 * and removes later duplicates.
 */
using UnityEngine;
using System;

/// <summary>
/// シーン中にただ一つのインスタンスが生成されるべきオブジェクトに継承させます.
/// </summary>
public abstract class SingletonMonoBehaviourFast<T> : MonoBehaviour where T : SingletonMonoBehaviourFast<T>
{
	protected static T instance;

	protected static readonly string[] findTags = new string[] { "GameController" };

	public static T Instance {
		get {
			if (instance == null) {
				Type type = typeof(T);

				foreach (string tag in findTags) {
					GameObject[] gameObjects = GameObject.FindGameObjectsWithTag (tag);
					for (int i = 0; i < gameObjects.Length; i++) {
						instance = (T)gameObjects [i].GetComponent (type);
						if (instance != null) {
							return instance;
						}
					}
				}

				Debug.LogWarning (string.Format ("{0} is not found", type.Name));
			}

			return instance;
		}
	}

	protected virtual void Awake ()
	{
		CheckInstance ();
	}

	protected bool CheckInstance ()
	{
		if (instance == null) {
			instance = (T)this;
			return true;
		} else if (Instance == this) {
			return true;
		}
		// Removes only this duplicate component; its game object and other components stay.
		Destroy (this);
		return false;
	}
}
