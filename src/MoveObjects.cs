/*
 * Scrolls the stage, builds the track and runs bonus mode. While moveFlag is set, movesTransform
 * slides by moveSpeed each frame. A fixed ring of FloorEdit floors is laid end to end, each after
 * a hole, using FloorCount as the running track length. OnEnable runs InitSetting, which picks
 * EasyFloor, NormalFloor or HardFloor by gameMode and lays out the whole ring. After that, each
 * Respawn call reuses the next floor in ring order and places pooled items and enemies on it. Near
 * maxFloorCount one long floor and the goal are placed, and FeverModeStart refills the track with
 * item rows.
 */
using UnityEngine;
using System.Collections;

public class MoveObjects : MonoBehaviour 
{

	[SerializeField]
	Vector2 moveSpeed=new Vector2(-5,0);//移動スピード

	[SerializeField]
	bool moveFlag=false;

	[SerializeField]
	Transform movesTransform;

	[SerializeField]
	int FloorNumberMax;//LabyrintothColがついてる床の数
	[SerializeField]
	int FloorNumber;
	[SerializeField]
	int[] maxFloorCount;//base制作数の上限
	[SerializeField]
	int[] maxFeverCount;//クエスト制作数の上限

	/// <summary>
	/// Counted in 100-unit tiles: after a floor's hole is added, that floor starts at
	/// FloorCount*100.
	/// </summary>
	[SerializeField]
	int FloorCount;//制作した床の数
	[SerializeField]
	int HoleCount;//穴を開けた回数
	[SerializeField]
	int FeverCount;//フィーバー発動回数

	[SerializeField]
	FloorEdit[] fEdit;

	[SerializeField]
	Transform player;
	[SerializeField]
	Transform items;
	[SerializeField]
	Transform enemys;
	[SerializeField]
	Transform effects;
	[SerializeField]
	Transform fever;//クエスト開始演出


	[SerializeField]
	Pool[] itPool=new Pool[4];//Prefabのプールを設置する
	[SerializeField]
	Pool[] enPool=new Pool[3];
	[SerializeField]
	ItemArray iArray;
	[SerializeField]
	EnemyArray eArray;
	[SerializeField]
	Pool efPool;


	[SerializeField]
	float[] PosiY;//床の位置

	[SerializeField]
	float[] EnemyPosiY;//敵の位置
	[SerializeField]
	float[] FlyPosiY;//空中遊泳敵の位置

	bool createGoalFlag=false;//Goalを色付けたかどうか
	bool nextGoalFlag=false;//判定用
	/// <summary>
	/// Set when the last floor got the long item pattern; a next floor of 7 or more tiles then also
	/// gets an arc of items over its leading hole.
	/// </summary>
	bool holeFlag=false;
	bool feverFlag=false;
	/// <summary>
	/// Set by a floor of 8 or more tiles; Normal and Hard then make the next hole exactly 2 tiles.
	/// </summary>
	bool longFlag=false;//判定用

	[SerializeField]
	GameObject goal;

	[SerializeField]
	GameObject enemy4;//eg.唾攻撃執事
	[SerializeField]
	GameObject enemy5;//eg.つぼから出てくる君

	[SerializeField] float minutes;
	[SerializeField] float remainDistance;//残りの距離
	[SerializeField] float feverX;
	[SerializeField] Transform dMark;//プレイヤーの距離を表示

    public delegate void OnSetModeFloor(int number);
    public OnSetModeFloor onSetModeFloor;
	
	void Awake()
	{
		FloorNumberMax=fEdit.Length;
	}
	

	
	// Start is called before frame update
	void Start () 
	{
		
		itPool[0]=Pool.GetObjectPool(items.GetChild(0).gameObject);
		itPool[0].maxCount=250;
		itPool[0].prepareCount=200;
		itPool[3]=Pool.GetObjectPool(items.GetChild(3).gameObject);
		itPool[3].maxCount=5;
		itPool[3].prepareCount=3;
		enPool[0]=Pool.GetObjectPool(enemys.GetChild(0).gameObject);
		enPool[0].maxCount=30;
		enPool[0].prepareCount=15;
		enPool[1]=Pool.GetObjectPool(enemys.GetChild(1).gameObject);
		enPool[1].maxCount=30;
		enPool[1].prepareCount=15;
		enPool[2]=Pool.GetObjectPool(enemys.GetChild(2).gameObject);
		enPool[2].maxCount=8;
		enPool[2].prepareCount=4;
		efPool=Pool.GetObjectPool(effects.GetChild(0).gameObject);
		efPool.maxCount=5;
		efPool.prepareCount=3;

		itPool[0].CreatePrepareCount(items);
		itPool[3].CreatePrepareCount(items);
	}

	public void MoveStart()
	{
		moveFlag=true;

		if(!enemys.gameObject.activeSelf)
		{
			enemys.gameObject.SetActive(true);//敵が動き出す
		}


	}
	
	public void MoveStop()
	{
		moveFlag=false;
	}


	// Update is called once per frame
	void Update () 
	{
		if(!moveFlag)
		{
			return;
		}

		movesTransform.Translate(moveSpeed*Time.deltaTime);
	}

	public void GameStart()
	{	
		InvokeRepeating("UpdateDistance",3.0f,3.0f);
	}

	//プレイヤーが進んでる距離を更新
	void UpdateDistance()
	{
		// Distance is the scrolled offset over remainDistance, clamped to 0..1; e.g. x = -15500
		// with remainDistance 31000 gives 0.5, so the marker sits at 170 of 340.
		float dis=Mathf.Clamp01(Mathf.Abs(movesTransform.localPosition.x)/remainDistance);
		dMark.localPositionX(Mathf.Lerp(0f,340f,dis));

		if(dis>=1f){
			CancelInvoke("UpdateDistance");
		}
	}

	void OnEnable()
	{
		StartCoroutine(InitSetting());
	}

	void OnDisable()
	{
		foreach(Transform tr in items.transform)
		{
			tr.gameObject.SetActive(false);
		}
		foreach(Transform tr in enemys.transform)
		{
			tr.gameObject.SetActive(false);
		}
		foreach(Transform tr in effects.transform)
		{
			tr.gameObject.SetActive(false);
		}

		// Floors hidden past the goal are reactivated so the next InitSetting can reuse the whole
		// ring.
		foreach(FloorEdit editFloor in fEdit)
		{
			editFloor.gameObject.SetActive(true);
		}

		longFlag = false;
		nextGoalFlag = false;
		createGoalFlag=false;

		dMark.localPositionX(0f);
		goal.SetActive(false);
		fever.gameObject.SetActive(false);

		// Also stops the repeating UpdateDistance started by GameStart.
		CancelInvoke();
	}

	//パーティクルエフェクト生成
	public void CreateEffect(Vector2 position)
	{
		GameObject obj=efPool.GetInstance(effects);
		obj.transform.positionXY(position);
	}

	//遊戯上の初期化
	IEnumerator InitSetting()
	{
		//敵の出現数を決める
        switch (SingletonMonoBehaviourFast<GameManager>.Instance.gameMode)
        {
            case 0:
				onSetModeFloor=EasyFloor;
                break;
            case 1:
				onSetModeFloor=NormalFloor;
                break;
            case 2:
				onSetModeFloor=HardFloor;
                break;
        }

		// E.g. a maxFloorCount of 300 for this mode gives 300*100+1000 = 31000 units for the
		// progress marker.
		remainDistance=maxFloorCount[SingletonMonoBehaviourFast<GameManager>.Instance.gameMode]*100+1000;

		FeverCount=0;
		HoleCount=0;
		FloorNumber=0;
		FloorCount = 20;//始まった時に穴が連発しないように
		// The first floor is 26 tiles from -600, so it ends at 2000, which is exactly
		// FloorCount*100; the next floor's hole starts there.
		fEdit[0].ReSet(FloorCount+6,-600,0);//最初はふつうに床

		movesTransform.localPositionX(0);

		yield return new WaitForEndOfFrame();


		// Floor 0 is already placed; with FloorNumber at 0, the first Respawn will reuse floor 0.
		for(int i=1;i<FloorNumberMax;i++)
		{
			SetFloor(i);//床を初期化
		}

		// Enemies stay hidden until MoveStart turns them back on.
		enemys.gameObject.SetActive(false);

	}

	/// <summary>
	/// Treats fEdit as a ring: the next floor is moved to the end of the track, then the index
	/// wraps to 0 after the last one.
	/// </summary>
	public void Respawn()
	{
		SetFloor(FloorNumber);
		FloorNumber++;
		if(FloorNumber==FloorNumberMax)
		{
			FloorNumber=0;
		}
	}

	void EasyFloor(int number)
	{
		int holeSize=0;//穴のサイズを決める

		//穴を開けるかどうか決める
		if((FloorCount/50 ) > HoleCount)
		{
			HoleCount++;
			holeSize=2;
		}
		else{
			holeFlag=false;
		}

		FloorCount+=holeSize;
		float x=FloorCount*100;
		float y=PosiY[0];

		//床を決める
		int floorSize=Random.Range(3,10);
		fEdit[number].ReSet(floorSize,x,y);

		CreatePlayObj(x,y,holeSize,floorSize);

		FloorCount+=floorSize;

		// When 10 or fewer tiles remain before this mode's maxFloorCount, SetFloor switches to the
		// goal path from the next call on.
		if(maxFloorCount[SingletonMonoBehaviourFast<GameManager>.Instance.gameMode]-FloorCount<=10){
			nextGoalFlag=true;
		}
	}

	void NormalFloor(int number)
	{
		int holeSize=0;

		if(longFlag)
		{
			holeSize=2;
			longFlag=false;
		}
		else
		{
			holeSize = 2;
		}

		FloorCount+=holeSize;
		float x=FloorCount*100;
		// Random.Range with ints excludes the upper bound, so only PosiY[0] or PosiY[1] is used
		// here.
		float y=PosiY[Random.Range(0,2)];//高さをランダムに決める

		int floorSize=Random.Range(2,10);
		fEdit[number].ReSet(floorSize,x,y);

		CreatePlayObj(x,y,holeSize,floorSize);

		FloorCount+=floorSize;

		if(maxFloorCount[SingletonMonoBehaviourFast<GameManager>.Instance.gameMode]-FloorCount<=10){
			nextGoalFlag=true;
		}
	}

	void HardFloor(int number)
	{
		int holeSize=0;

		if(longFlag)
		{
			holeSize=2;
			longFlag=false;
		}
		else
		{
			// Gives a hole of 2 or 3 tiles.
			holeSize=Random.Range(2,4);
		}

		FloorCount+=holeSize;
		float x=FloorCount*100;
		float y=PosiY[Random.Range(0,3)];

		int floorSize=Random.Range(2,10);
		fEdit[number].ReSet(floorSize,x,y);

		CreatePlayObj(x,y,holeSize,floorSize);

		FloorCount+=floorSize;

		if(maxFloorCount[SingletonMonoBehaviourFast<GameManager>.Instance.gameMode]-FloorCount<=10){
			nextGoalFlag=true;
		}
	}

	/// <summary>
	/// After nextGoalFlag, the first call places one 25-tile floor with the goal 1000 units past
	/// its start, and later calls hide their floors.
	/// </summary>
	void SetFloor(int number)
	{
		if(!nextGoalFlag)
		{
			onSetModeFloor(number);
		}
		else
		{
			if(createGoalFlag)
			{
				fEdit[number].gameObject.SetActive (false);
			}
			else
			{
				createGoalFlag=true;

				//穴を開ける
				int holeSize=2;

				FloorCount+=holeSize;
				float x=FloorCount*100;
				float y=PosiY[Random.Range(0,3)];
				fEdit[number].gameObject.SetActive (true);
				fEdit[number].ReSet(25,x,y);
				goal.transform.localPositionXY(x+1000,y);
				goal.SetActive(true);
			}
		}

	}
		//アイテム・敵を生成------------------------------------
	void CreatePlayObj(float x,float y,int holeSize,int floorSize)
	{
		Vector2 itPosi;
		GameObject obj;

		if(holeFlag&&floorSize>=7)
		{
			// Centre of the hole just before this floor, since each tile is 100 wide.
			itPosi = new Vector2(x  - holeSize*50,y);

			foreach(Vector2 vec in iArray.getHoleArray())
			{
				obj=itPool[0].GetInstance(items);

				if(obj)
				{
					obj.transform.localPositionXY(vec+itPosi);
					obj=null;
				}
			}
		}

		// Centre of the floor; both item patterns and enemy offsets are measured from here.
		itPosi = new Vector2(x  + floorSize*50,y);
		// Items are placed on 5 of every 6 floors.
		if(Random.Range(0,6)!=2){
			//アイテムを生成
			Vector2[] array;

			if(floorSize<7)
			{
				holeFlag=false;
				array=iArray.getShortArray();
			}
			else
			{
				holeFlag=true;
				array=iArray.getLongArray();
			}

			foreach(Vector2 vec in array)
			{
				
				// Each item slot has a 1 in 80 chance of being a fever item, capped per run by
				// maxFeverCount for the mode.
				if(Random.Range(0,80)!=3) obj=itPool[0].GetInstance(items);
				else{//フィーバーアイテムをチェック
					if(maxFeverCount[SingletonMonoBehaviourFast<GameManager>.Instance.gameMode]>FeverCount)
					{
						FeverCount++;
						obj=itPool[3].GetInstance(items);
					}
					else{
						obj=itPool[0].GetInstance(items);
					}
				}


				if(obj)
				{
					obj.transform.localPositionXY(vec+itPosi);
					obj=null;
				}
			}
		}

		//敵を生成
		int num=Random.Range(0,5);
		// Enemies appear on 2 of 5 floors; num is then 0 or 1 and picks the enemy pool and the
		// height table row.
		if(num>1){
			return;
		}

		// Floors under 4 tiles get at most one of the single enemy4 or enemy5 objects; none during
		// fever, and none if the chosen one is already active.
		if(floorSize<4)//eg.どうみても床が短い
		{
			if(feverFlag){
				return;
			}

			switch(Random.Range(0,3))
			{
				case 1:
					if(enemy4.activeSelf)
					{
						return;
					}

					//位置はプレハブ検証して決める
					enemy4.transform.localPositionXY(itPosi.x+800 , FlyPosiY[num]);
					enemy4.SetActive(true);
					break;
				default:
					if(enemy5.activeSelf)
					{
						return;
					}

					enemy5.transform.localPositionXY(itPosi.x+100 , itPosi.y + EnemyPosiY[num]);
					enemy5.SetActive(true);

					break;

			}


		}else if(floorSize<6)//eg.やや短い床
		{

			foreach(float posiX in eArray.getShortArray())
			{
				obj = enPool[num].GetInstance(enemys);
				obj.transform.localPositionXY(itPosi.x+posiX , itPosi.y + EnemyPosiY[num]);
			}

		}else if(floorSize<8)
		{
			// On 6 or 7 tile floors, 1 in 4 places one enPool[2] enemy instead of the middle
			// pattern.
			if(Random.Range(0,4)==0){
				//特定の敵を出す
				obj = enPool[2].GetInstance(enemys);
				obj.transform.localPositionXY(itPosi.x, itPosi.y + EnemyPosiY[num]);
			}
			else
			{
				foreach(float posiX in eArray.getMiddleArray())
				{
					obj = enPool[num].GetInstance(enemys);
					obj.transform.localPositionXY(itPosi.x+posiX , itPosi.y + EnemyPosiY[num]);
				}
			}

		}else{

			longFlag=true;
			foreach(float posiX in eArray.getLongArray())
			{
				obj = enPool[num].GetInstance(enemys);
				obj.transform.localPositionXY(itPosi.x+posiX , itPosi.y + EnemyPosiY[num]);
			}
		}
	}

	//---------------------------------------------------------------------------------
	//ただし、演出終了後にしかフィーバーしないものとする
	public void FeverModeStart()
	{
		feverFlag=true;

		//床を敷き詰める

		int count=Mathf.Abs(Mathf.CeilToInt(movesTransform.localPosition.x/100))-6;

		fever.localPositionX(count*100);
		fever.gameObject.SetActive(true);

		feverX = fever.localPosition.x+1000;

		FloorCount=count + 50;
		FloorNumber=0;

		StartCoroutine("FeverReset");

	}

	IEnumerator FeverReset()
	{
		// Clears every item and enemy before the track is rebuilt ahead of the fever effect.
		foreach(Transform tr in enemys)
		{
			tr.gameObject.SetActive(false);
		}

		foreach(Transform tr in items)
		{
			tr.gameObject.SetActive(false);
		}

        // Before the goal exists, every floor is re-laid from FloorCount. Afterwards only floor 0
        // is used: nextGoalFlag stays set, so it becomes the goal floor again.
        if (!createGoalFlag)
        {
            for (int i = 0; i < fEdit.Length; i++)
            {
                Respawn();
			}
		}
		else
		{
			for(int i=1;i<fEdit.Length;i++)
			{
				fEdit[i].gameObject.SetActive(false);
			}

			createGoalFlag=false;
			Respawn();
		}

		yield return new WaitForEndOfFrame();

			//フィーバーアイテムを先に生成 
		for(int i=0;i<8;i++)
		{
			foreach(Vector2 vec in iArray.getSpArray())
			{
                GameObject obj = itPool[0].GetInstance(items);
                if (obj)
                {
                    obj.transform.localPositionXY(feverX + vec.x, vec.y);
				}
			}	
			feverX+=500;

			yield return new WaitForEndOfFrame();
		}
	}

	public void FeverModeEnd()
	{
		feverFlag=false;
	}
}
