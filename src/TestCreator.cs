/*
 * Start caps the frame rate at 60. CreateItem clones the coin, activates it, parents it here and
 * moves it to this object's x and y, keeping its z, with x and y scale set to 1.
 */
using System;
using UnityEngine;

public class TestCreator : MonoBehaviour
{
	[SerializeField]
	private GameObject coin;
	[SerializeField]
	private Pool pool;

	// Use this for initialization
	void Start ()
	{
		Application.targetFrameRate = 60;
	}


	public  void CreateItem ()
	{

		var item = (GameObject)Instantiate (coin);

		item.SetActive (true);
		item.transform.parent = transform;
		item.transform.positionXY (transform.position);
		item.transform.setScaleXY (1);
	}



}
