/*
 * Once at start, times 10,000 Translate calls on myTrans and logs the elapsed real seconds to five
 * decimals.
 */
using UnityEngine;

public class SpeedTest : MonoBehaviour
{
		public Transform myTrans;
		public Vector2 vec;

		public float ft;

		void Awake ()
		{
		}

		void Start ()
		{
				float start = Time.realtimeSinceStartup;
				TranslateTest ();
				start = Time.realtimeSinceStartup - start;
				Debug.Log ("check time : " + start.ToString ("0.00000"));

		}

		void TranslateTest ()
		{
				for (int i = 0; i < 10000; i++) {
						myTrans.Translate (vec * Time.deltaTime);
				}
		}
}
