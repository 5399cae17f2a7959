/*
 * When any 2D trigger collider enters, logs it and destroys its own game object.
 */
using UnityEngine;

public class TestCoin : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D c){
		Debug.Log ("coin");
		Destroy (gameObject);
	}
}
