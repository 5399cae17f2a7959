/*
 * Runs the home screen. It handles taps on enemies and coins, a countdown that spawns a wave of
 * enemies, a countdown that refills lives, the animated experience bar with level-ups, a scripted
 * tutorial and the hand-off into gameplay. Awake pulls tuning values from GameManager. Start
 * restores saved life and enemy-timer values and either prepares the tutorial UI or discards the
 * tutorial objects. LoadingEnd then starts the once-per-second invoked counters, whose state
 * (enemyTime, lifeTime and their flags) is also read by the time-stamp methods that credit time
 * spent away. Many calls go by string name (SendMessage, StartCoroutine, InvokeRepeating, iTween
 * callbacks), so renaming those methods breaks them without a compile error.
 */
using UnityEngine;
using System.Collections;

public class HomePart : MonoBehaviour {

    [SerializeField]
    private Camera mainCamera;

    //UIのResize関連
    [SerializeField]
    private GameObject main;
    [SerializeField]
    private GameObject sub;
    [SerializeField]
    private GameObject homeObj;

    [SerializeField]
    private GameObject rightUI;
    [SerializeField]
    private GameObject leftUI;

    [SerializeField]
    private GameObject leftBtn;

    [SerializeField]
    private GameObject startBtn;

    [SerializeField]
    private GameObject osusumeBtn2;

    [SerializeField]
    private int tempExp;

    [SerializeField]
    private UISprite expBar;

    [SerializeField]
    private UISprite osusumeBtn;

    [SerializeField]
    private UISprite level;

    [SerializeField]
    private Number numer;

    [SerializeField]
    private Number denom;

    [SerializeField]
    private Number myCoin;

    [SerializeField]
    private Transform effects;

    [SerializeField]
    private GameObject smokeEffect;

    [SerializeField]
    private GameObject coinCreateEffect;

    [SerializeField]
    private GameObject coinGetEffect;

    /// <summary>
    /// Indexed directly by ShowFeverItem, so the number passed there must be a valid index into
    /// this array.
    /// </summary>
    [SerializeField]
    private GameObject[] feverItems;

    //ライフ関連------------------------------------------------
    [SerializeField]
    private UISprite[] lifes;

    /// <summary>
    /// Kept between 0 and 5 by addLifeCount; 5 is the full count used by every life check in this
    /// class.
    /// </summary>
    [SerializeField]
    public int lifeCount;

    /// <summary>
    /// Seconds left until the next life is added; set to 0 whenever lives are full.
    /// </summary>
    [SerializeField]
    public int lifeTime;

    /// <summary>
    /// Time to refill all five lives from empty, set in UpdateHomeParams and read by
    /// getLocalPushFireTime.
    /// </summary>
    [SerializeField]
    public int LifeMaxTime;

    [SerializeField]
    public int FixLifeNeedTime;

    [SerializeField]
    private Timer lifeTimer;

    /// <summary>
    /// True while lives are below five and a refill is pending; the time-stamp code reads it to
    /// decide whether to credit away time to lives.
    /// </summary>
    public bool lifeTimerFlag;

    /// <summary>
    /// Set when a time stamp is saved and cleared when it is consumed, so each absence is stamped
    /// once and credited once.
    /// </summary>
    public bool timeStampFlag;

    //プールスクリプト--------------------------------------------
    [SerializeField]
    private Pool itPool;

    [SerializeField]
    private EnemyPool enPool;

    //親
    [SerializeField]
    private Transform items;

    [SerializeField]
    private Transform tItems;

    //コイン出現の個数
    [SerializeField]
    private int coinMax;

    //プールの子
    [SerializeField]
    private GameObject coin;
    
    //コインの目的位置
    [SerializeField]
    private Transform coinTarget;

    //コインの目的位置
    [SerializeField]
    private Transform coinTarget2;

    //敵MAXのHomeでの表示数
    [SerializeField]
    private int maxEnemy;

    //enemyタイマー関連----------------------------------------
    [SerializeField]
    private Number enemyTimer;

    [HideInInspector]
    public bool enemyTimerFlag;

    [HideInInspector]
    public bool shotTimerFlag;

    [SerializeField]
    private int FixEnemyTime;

    /// <summary>
    /// Seconds left before the next enemy wave; EnemyCreateCounter decrements it and
    /// ComfirmTimeStamp subtracts away time from it.
    /// </summary>
    public int enemyTime;

    [SerializeField]
    private GameObject cutBackBtn;

    //トランジション-------------------------------------------
    [SerializeField]
    private Animation transitionAnime;

    [SerializeField]
    private GameObject blackBg;

    [SerializeField]
    private GameObject blackBg2;

    //Tutorial-ActionCounter
    private int tutorialCount;

    void Awake()
    {
        // Runs before Start, so FixEnemyTime is already loaded when Start uses it as the default
        // for the saved enemy time.
        UpdateHomeParams();
    }

    void Start()
    {
        //経験値バー----------------------
        ShowMyExp();

        //コイン--------------------
        UpdateMyCoin();

        // Adds the saved count to the current lifeCount, and the clamp keeps the result at most 5;
        // with no saved value the player starts with full lives.
        addLifeCount(PlayerPrefs.GetInt("PrefsLifeCount",5));
        // Must come after addLifeCount, because that call zeroes lifeTime when lives are full and
        // this line replaces it with the saved value.
        lifeTime = PlayerPrefs.GetInt("PrefsLifeTime", 0);

        enemyTime = PlayerPrefs.GetInt("PrefsEnemyTime", FixEnemyTime);

        //コインの目的地-----------------------
        coin.SendMessage("SetTargetPosition", coinTarget.position);

        //↑左出現チュートリアルスキップ----------
        if (GameManager.Instance.tutorialFlag)
        {
			// Tutorial start: side panels stay hidden, and LoadingEnd is not passed on, so the
			// timers and daily bonus are not started here.
			osusumeBtn2.SetActive(false);

			foreach(Transform child in leftUI.transform)
			{
				child.gameObject.SetActive(false);
			}

            foreach (Transform child in rightUI.transform)
            {
                child.gameObject.SetActive(false);
            }

			GameManager.Instance.LoadingEnd();
        }
        else
        {
			// Passes LoadingEnd as the callback; outside the tutorial, the timers and the
			// crediting of away time start only through it.
			GameManager.Instance.LoadingEnd(LoadingEnd);

            // The tutorial enemy and coins are only needed during the tutorial; tItems is nulled
            // so no later code touches the destroyed object.
            Destroy(tItems.gameObject);
            tItems = null;
        }

        //オブジェクトプール
        itPool = Pool.GetObjectPool(coin);
        itPool.maxCount = 120;
        itPool.prepareCount = 60;
    }

    public void UpdateHomeParams()
    {
        maxEnemy = GameManager.Instance.getMaxEnemy();
        coinMax = GameManager.Instance.getDropCoins();
        FixEnemyTime = GameManager.Instance.getEnemyTime();

        FixLifeNeedTime = GameManager.Instance.getLifeNeedTime();
        // Five refill intervals, e.g. 300 s per life gives 1500 s.
        LifeMaxTime = FixLifeNeedTime * 5;
        // Clamps a leftover countdown that is longer than the current interval, which matters when
        // ShowFeverItem reloads these values later.
        if (FixLifeNeedTime < lifeTime) lifeTime = FixLifeNeedTime;
    }

    public void LoadingEnd()
    {
        Debug.Log("HOME LOADING END DAILYBOUNUS : " + GameManager.Instance.tutorialFlag);

        // Both timers start before ComfirmTimeStamp because it only credits away time to timers
        // whose flags are set.
        EnemyTimerStart();
        LifeTimerStart();

        ComfirmTimeStamp();

        GameManager.Instance.DailyBonusComfirm();
        GameManager.Instance.getDailyBonus();

        GameManager.Instance.InitAds();
    }

    //敵出現タイマー処理----------------------------------
    private void EnemyTimerStart()
    {
        // The flag stays true until OutBreak finishes spawning; a finished timer is refilled to
        // the full interval and the CutBack button becomes available again.
        enemyTimerFlag = true;
        if (enemyTime <= 0)
        {
            enemyTime = FixEnemyTime;
            cutBackBtn.SetActive(true);
        }
        enemyTimer.setCount(enemyTime);
        // Ticks EnemyCreateCounter once per second after a one-second delay.
        InvokeRepeating("EnemyCreateCounter", 1, 1);
    }

    //始めるボタン
    public void TransitionGameScene()
    {
        //ライフがないとき
        if ( lifeCount < 1 ) {
            // Without a life the game does not start; only the recommendation dialog is shown.
            GameManager.Instance.dialog.LifeEmptyRecommend();
            return;
        }

        // Snapshot of experience before play; UpdateMyExp animates the bar from this value to the
        // new total afterwards.
        tempExp = GameManager.Instance.getMyExp(); 

        //エフェクト
        GameManager.Instance.ChangeBGM(GameManager.PlayAudio.stop);
        GameManager.Instance.GameStartSE();
        GameManager.Instance.HideAdfuriBannerLeft();

        // The tutorial run costs no life and restores the left panel that Start hid.
        if ( GameManager.Instance.tutorialFlag ) {
            //GameStateText
            GameManager.Instance.scenario.SetActive(false);

            startBtn.transform.FindChild("Arrow").gameObject.SetActive(false);
            foreach (Transform child in leftUI.transform)
            {
                child.gameObject.SetActive(true);
            }
            if (!GameManager.Instance.InReFlag)
            {
                osusumeBtn2.SetActive(true);
            }
			leftBtn.SetActive(false);
		} else {
        	// Spends one life and starts the refill countdown if it is not already running.
        	minusLifeCount();
		}

            transitionAnime.gameObject.SetActive(true);
            transitionAnime.Play("TransitionAnimation");
            // Hides the home objects while the transition plays; AnimationEnd starts the game part
            // once the animation stops.
            StartCoroutine("AnimationEnd");

        items.gameObject.SetActive(false);
        enPool.gameObject.SetActive(false);
    }

    public void ShowModeSelect() {
        if (GameManager.Instance.tutorialFlag) {
            // The tutorial always uses mode 0, the same mode OnEasy sets.
            GameManager.Instance.gameMode = 0;
            TransitionGameScene();
        } else {
            GameManager.Instance.dialog.ShowSelect();
        }
    }

    /// <summary>
    /// The three mode buttons set gameMode to 0, 1 and 2, close the dialog and start the game.
    /// </summary>
    public void OnEasy() {
        GameManager.Instance.dialog.HideDialog();
        GameManager.Instance.gameMode = 0;
        TransitionGameScene();
    }

    public void OnNomal() {
        GameManager.Instance.dialog.HideDialog();
        GameManager.Instance.gameMode = 1;
        TransitionGameScene();
    }

    public void OnHard() {
        GameManager.Instance.dialog.HideDialog();
        GameManager.Instance.gameMode = 2;
        TransitionGameScene();
    }
 
    private IEnumerator AnimationEnd()
    {
        // Polls once per frame until the transition animation stops playing.
        while (transitionAnime.isPlaying)
        {
            yield return 0;
        }
        GameManager.Instance.GamePartStart();
        yield return new WaitForSeconds(1f);
        transitionAnime.gameObject.SetActive(false);
        // Deactivating this object fires OnDisable, which stops the timers and saves a time stamp
        // for the absence.
        gameObject.SetActive(false);
    }
    //Tap------------------------------------
    void Update()
    {
        // While GameManager sets tapIgnore, no tap on the home screen is processed.
        if (GameManager.Instance.tapIgnore) return;
        OnTapObject();
    }


    //敵・コインを倒した時の処理
    private void OnTapObject()
    {
        // GetMouseButton is true on every frame the button is held, so dragging over coins or
        // enemies collects them one after another.
        if (Input.GetMouseButton(0))
        {
            // Tests a tiny circle at the pointer's world position and gets at most one collider.
            Collider2D col = Physics2D.OverlapCircle(this.mainCamera.ScreenToWorldPoint(Input.mousePosition), 0.01f);
            if (col)
            {
                //コイン取得
                if (col.tag.Equals("Coin"))
                {
                    // The tapped coin must have a GetCoin method to receive this message.
                    col.gameObject.SendMessage("GetCoin");
                    GetCoinEffect(col.transform.position);
                }
                else
                //ここから敬遠処理
                if (col.tag.Equals("Enemy"))
                {
                    //エフェクト---------------------
                    CreateSmokeEffect(col.transform.position);
                    CreateCoinEffect(col.transform.position);
                    col.gameObject.SetActive(false);
                    // Restarts the wave countdown only when none is running and the number of
                    // active enemies is not maxEnemy, e.g. with maxEnemy 5 and 4 enemies left
                    // after this tap.
                    if (!enemyTimerFlag && enPool.GetActiveCount() != maxEnemy)
                    {
                        Debug.Log("ONTAP : EnemyTimerStart");
                        EnemyTimerStart();
                    }

                    GameManager.Instance.addKnockHomeEnemy();


                }
                else if (col.tag.Equals("Untagged"))
                {
                    //マップ外
                    return;
                }
                else
                {
                    //チュートリアル処理-------------------------------
                    if (col.tag.Equals("tEnemy"))
                    {
                        GameManager.Instance.TapSE();
                        col.gameObject.SetActive(false);
                        // Retagged Enemy; its coins come from the fixed set under tItems rather
                        // than from the pool.
                        col.tag = "Enemy";
                        CreateSmokeEffect(col.transform.position);
                        CreateCoinEffectT(col.transform.position);
                        TutorialActionStart(0);
                    }
                    else if (col.tag.Equals("tCoin"))
                    {
                        GameManager.Instance.CoinSE();
                        // Destroy takes effect at the end of the frame, so the position read below
                        // is still valid and childCount still includes this coin; a count of 1
                        // means it was the last one.
                        Destroy(col.gameObject);
                        GetCoinEffect(col.transform.position);

                        if (tItems.childCount == 1)
                        {
                            Destroy(tItems.gameObject);
                            tItems = null;

                            TutorialActionStart(0);
                        }
                    }
                }
            }
        }
    }

    private void ShowRecommendDialog(int percent) {
        // Random.Range with ints excludes the upper bound, giving 0–99, so 50 shows the dialog
        // about half the time and 100 always shows it.
        if (Random.Range(0, 100) < percent) {
            GameManager.Instance.dialog.EnemyEmptyRecommend();
        }
    }

    public void UpdateMyCoin() {
        myCoin.setNumber(GameManager.Instance.getMyCoin());
    }

    /// <summary>
    /// Level-up check without the bar animation: at or above the needed experience and at level 10
    /// or lower, the needed amount is subtracted; at level 10 the ending starts instead of a
    /// level-up.
    /// </summary>
    public void UpdateMyExpE() {
        //レベルアップ時/経験地量が多くないと全実行されないから
        if ( GameManager.Instance.getMyExp() >= GameManager.Instance.getNeedExp() &&
            GameManager.Instance.getLevel() <= 10 ) {
            Debug.Log("LEVEL UP");

            //必要経験値を０にする
            GameManager.Instance.addMyExp(-(GameManager.Instance.getNeedExp()), false);

            if ( GameManager.Instance.getLevel() != 10 ) {
                Debug.Log("NOMAL LEVEL UP");
                LevelUPMode();
                GameManager.Instance.LevelUPStart();
            } else {
                Debug.Log("LAST LEVEL UP");
                LevelUPMode();
                GameManager.Instance.EndingChapter();
            }
        } else {
            UpdateHandler(GameManager.Instance.getMyExp());
            //経験値バー

            if (enemyTimerFlag && enPool.GetActiveCount() == 0 && itPool.GetActiveCount() == 1)
            {
                Debug.Log("show dialog");
                ShowRecommendDialog(50);
            }
        }
    }
    
    private void ShowMyExp() {
        numer.setNumber(GameManager.Instance.getMyExp());
        denom.setNumber(GameManager.Instance.getNeedExp());
        // Fill ratio, e.g. 30 of 120 experience gives 0.25.
        expBar.fillAmount = (float)GameManager.Instance.getMyExp() / (float)GameManager.Instance.getNeedExp();
        // The level sprite stops at lv10 even if the level is higher.
        level.spriteName = "lv" + Mathf.Min(GameManager.Instance.getLevel(), 10);
        level.MakePixelPerfect();
    }

    /// <summary>
    /// Restarts whichever counters the flags say were running, after OnDisable or a level-up
    /// cancelled the invokes.
    /// </summary>
    public void CheckTimer()
    {
        //タイマー復刻チェック
        if (enemyTimerFlag)
        {
            EnemyTimerStart();
        }
        if (lifeTimerFlag)
        {
            LifeTimerStart();
        }
    }

    public void UpdateMyExp() {
        //最大Lvの時,最初にスレッドを止める
        if (GameManager.Instance.getLevel() >= 11) {

            CheckTimer();

            this.mainCamera.GetComponent<UICamera>().enabled = true;
            return;
        }

        leftBtn.SetActive(false);
        rightUI.SetActive(false);

        GameManager.Instance.LvGaugeSE();
        // Caps the tween target at a full bar, e.g. 150 experience with 120 needed animates to
        // 120, and AnimationComplete handles the overflow.
        int num = Mathf.Min(GameManager.Instance.getMyExp(), GameManager.Instance.getNeedExp());

        // Turns off UI input for the two-second tween; AnimationComplete turns it back on.
        this.mainCamera.GetComponent<UICamera>().enabled = false;
        // iTween calls StartHandler, UpdateHandler and AnimationComplete by name on this object.
        iTween.ValueTo(this.gameObject, iTween.Hash(
            "from", tempExp,
            "to", num,
            "time", 2.0f,
            "easetype", iTween.EaseType.linear,
            "onstart", "StartHandler",
            "onupdate", "UpdateHandler",
            "oncomplete", "AnimationComplete"));
    }

    //経験値バーUI相違用-------
    private void StartHandler() {
        // Only the tutorial reacts to the tween start: it schedules the next step after half a
        // second and shows all side UI again.
        if (GameManager.Instance.tutorialFlag) {
            TutorialActionStart(0.5f);

            leftBtn.SetActive(true);
            rightUI.SetActive(true);

			if (!GameManager.Instance.InReFlag)
            {
                osusumeBtn2.SetActive(true);
            }

            foreach (Transform child in leftUI.transform) {
				child.gameObject.SetActive(true);
			}

            foreach (Transform child in rightUI.transform)
            {
                child.gameObject.SetActive(true);
            }

            return;
        }

    }

    private void UpdateHandler(float value) {
        // The tween value is a float; the displayed numerator is truncated.
        numer.setNumber((int)value);
        expBar.fillAmount = value / GameManager.Instance.getNeedExp();
    }

    private void AnimationComplete() {
        Debug.Log("AnimationComplete");
        // In the tutorial no level-up happens; tempExp is resynced so the next tween starts from
        // the current experience.
        if (GameManager.Instance.tutorialFlag) {
            //中間のタイマースレッドが止まるからここで書いてます
            HideSubUI();

            tempExp = GameManager.Instance.getMyExp(); 
            this.mainCamera.GetComponent<UICamera>().enabled = true;
            return;
        }

        //　経験値バーがMAX以上
        if ( GameManager.Instance.getMyExp() >= GameManager.Instance.getNeedExp() &&
            GameManager.Instance.getLevel() <= 10) {
            Debug.Log("LEVEL UP");

            //必要経験値を０にする
            GameManager.Instance.addMyExp(-(GameManager.Instance.getNeedExp()), false);

            if (GameManager.Instance.getLevel () != 10) {
                LevelUPMode();
                GameManager.Instance.LevelUPStart ();
            } else {
                GameManager.Instance.EndingChapter ();
            }
        } else {
            Debug.Log ("Not LEVEL UP");
            HideSubUI();
            //経験値バー
            ShowMyExp();
            leftBtn.SetActive(true);
            rightUI.SetActive(true);

            GameManager.Instance.DailyBonusComfirm();
            GameManager.Instance.getDailyBonus();
        }
        // The counters are restarted after either path so that the countdowns resume once the bar
        // animation has finished.
        CheckTimer();
        this.mainCamera.GetComponent<UICamera>().enabled = true;
    }

    /// <summary>
    /// Forces an immediate wave: stops a wave still spawning, and the zeroed timer makes
    /// EnemyCreateCounter start a new one.
    /// </summary>
    public void UseEnemyItem() {
        enemyTime = 0;

        StopCoroutine("OutBreak");
        EnemyCreateCounter();
    }

    /// <summary>
    /// Each call takes one second off; once the value is at or below zero it is pinned to 0 and
    /// ticking stops. From 2 the calls show 1, then 0, then start the wave on the third call.
    /// </summary>
    private void EnemyCreateCounter() {
        //敵出現タイマ
        if ( enemyTime <= 0 ) {
            enemyTime = 0;
            enemyTimer.setCount(0);
            GameManager.Instance.EncountSE();

            StartCoroutine("OutBreak");
            CancelInvoke("EnemyCreateCounter");
        } else {
            enemyTimer.setCount(enemyTime -= 1);
        }
    }

    /// <summary>
    /// Enters the level-up display directly, without checking experience.
    /// </summary>
    public void SampleLevelUP() {
        LevelUPMode();
        GameManager.Instance.LevelUPStart();
    }

    private IEnumerator OutBreak() {
        // Spawns only enough to reach maxEnemy; if that many or more are already active, the loop
        // does not run.
        int add = maxEnemy - enPool.GetActiveCount();
        Debug.Log("OutBreak + " + add);
        while (add-- > 0) {
            yield return new WaitForSeconds(0.3f);
            // Enemy type is 0 or 1 (exclusive upper bound) at a random point inside GameManager's
            // play bounds, one every 0.3 s.
            enPool.GetInstance(Random.Range(0, 2),
                               Random.Range(GameManager.Instance.LeftX, GameManager.Instance.RightX),
                               Random.Range(GameManager.Instance.BottomY, GameManager.Instance.TopY));
            yield return new WaitForEndOfFrame();
        }
        enemyTimerFlag = false;
    }

    public void CutBack() {
        // Can push enemyTime below zero; the next tick treats that as finished and starts the
        // wave.
        enemyTime -= 10;
        cutBackBtn.SetActive(false);

        ShowRecommendDialog(100);
    }

    private void CreateSmokeEffect(Vector3 position) {
        GameObject obj = (GameObject)Instantiate(smokeEffect);
        // Each effect is parented under effects and destroyed after a fixed lifetime (smoke 0.4 s,
        // coin burst 1.5 s, coin pickup 1 s).
        obj.transform.parent = effects;
        obj.transform.positionXY(position);
        obj.transform.setScaleXY(1.5f);
        obj.SetActive(true);
        Destroy(obj, 0.4f);
    }

    private void CreateCoinEffect(Vector3 position) {
        GameObject obj = (GameObject)Instantiate(coinCreateEffect);
        obj.transform.parent = effects;
        obj.transform.positionXY(position);
        obj.transform.setScaleXY(1);
        obj.SetActive(true);
        Destroy(obj, 1.5f);
        // The coins appear half a second later through CreateCoin.
        StartCoroutine("CreateCoin", position);
    }

    private void CreateCoinEffectT(Vector3 position) {
        GameObject obj = (GameObject)Instantiate(coinCreateEffect);
        obj.transform.parent = effects;
        obj.transform.positionXY(position);
        obj.transform.setScaleXY(1);
        obj.SetActive(true);
        Destroy(obj, 1.5f);
        StartCoroutine("CreateCoinT", position);
    }

    private void GetCoinEffect(Vector3 position) {
        GameObject obj = (GameObject)Instantiate(coinGetEffect);
        obj.transform.parent = effects;
        obj.transform.positionXY(position);
        obj.SetActive(true);
        Destroy(obj, 1f);
    }

    private IEnumerator CreateCoin(Vector3 position) {
        yield return new WaitForSeconds(0.5f);

        int i = 0;
        // All coinMax coins spawn in the same frame, 115 local units above the enemy, each with a
        // random sideways impulse of up to 0.5.
        while ( i < coinMax ) {
            GameObject obj = itPool.GetInstance(items);
            obj.transform.positionXY(position);
            obj.transform.addLocalPositionY(115);
            obj.GetComponent<Rigidbody2D>().AddForce( new Vector2(Random.Range(-0.5f,0.5f),0), ForceMode2D.Impulse);
            i++;
        }
    }

    private IEnumerator CreateCoinT(Vector3 position) {
        yield return new WaitForSeconds(0.5f);
        
        int i = 0;
        // Reuses the first three children of tItems instead of the pool, so tItems needs at least
        // three children.
        while ( i < 3 ) {
            GameObject obj = tItems.GetChild(i).gameObject;
            obj.transform.positionXY(position);
            obj.transform.addLocalPositionY(115);
            obj.SetActive(true);
            obj.GetComponent<Rigidbody2D>().AddForce( new Vector2(Random.Range(-0.5f,0.5f),0), ForceMode2D.Impulse);
            i++;
        }
    }
    
    public void MakeOverStart() {
        HideObject ();
        blackBg.SetActive (true);
        // Brings homeObj into view at y 0; MakeOverEnd moves it back to 800 and shows the home
        // objects again.
        homeObj.transform.localPositionY(0);
        GameManager.Instance.AdfurikunInterCall(20);
    }

    //ユのエンド処理
    public void MakeOverEnd() {
        ShowObject ();
        homeObj.transform.localPositionY(800);
    }

    private void LevelUPMode()
    {
        // Paired with LevelUPModeEnd, which restores the bar, the side UI and the hidden objects.
        HideObject();
        blackBg2.SetActive(true);
    }

    public void LevelUPModeEnd()
    {
        leftBtn.SetActive(true);
        rightUI.SetActive(true);

        ShowMyExp();
        
        ShowObject();

        blackBg2.SetActive(false);
    }

	private void HideObject() {
        Debug.Log("HideObject HideObject HideObject");
        main.SetActive(false);
        items.gameObject.SetActive(false);
        enPool.gameObject.SetActive(false);
    }

    public void ShowObject() {
        Debug.Log("ShowObject ShowObject ShowObject");
        // Also clears blackBg from MakeOverStart; blackBg2 from LevelUPMode is cleared only in
        // LevelUPModeEnd.
        blackBg.SetActive(false);
        main.SetActive(true);
        items.gameObject.SetActive(true);
        enPool.gameObject.SetActive(true);
    }

    public void ShowSubUI() {
		// Hides the coin and enemy layers; HideSubUI shows them again.
		items.gameObject.SetActive (false);
		enPool.gameObject.SetActive (false);
    }

    public void HideSubUI() {
        Debug.Log("HideSubUI HideSubUI HideSubUI");
		items.gameObject.SetActive (true);
		enPool.gameObject.SetActive (true);
    }

    public void ShowFeverItem(int number) {
        // Reloads the GameManager values first so the fever item's effect on them is picked up.
        UpdateHomeParams();
        feverItems[number].SetActive(true);
    }

    public void TutorialActionStart(float time) {
        StartCoroutine("TutorialActionEnd", time);
    }

    private IEnumerator TutorialActionEnd(float time) {
        tutorialCount++;
        Debug.Log("Tutorial Action Number : " + tutorialCount);

        // With a time of 0 there is no delay and no step action; only the scenario is advanced
        // below, e.g. after tapping the tutorial enemy or its last coin.
        if ( time != 0 ) {
            yield return new WaitForSeconds(time);

            switch ( tutorialCount ) {
            case 1: //最初のタップ
				enPool.GetInstance(0, "tEnemy", 
				                   Random.Range(GameManager.Instance.LeftX, GameManager.Instance.RightX),
				                   Random.Range(GameManager.Instance.BottomY, GameManager.Instance.TopY));
                break;
            case 2: //コインタップ
                break;
            case 3: //ゲームスタートボタンタップ
                break;
            case 4:
                startBtn.SetActive(true);
                startBtn.transform.FindChild("Arrow").gameObject.SetActive(true);
                break;
            case 5:
                leftUI.transform.FindChild("ParameterFrame/Arrow").gameObject.SetActive(true);
                break;
            case 6:
                leftUI.transform.FindChild("ParameterFrame/Arrow").gameObject.SetActive(false);
                startBtn.transform.FindChild("Arrow2").gameObject.SetActive(true);
                break;
            case 7:
                startBtn.transform.FindChild("Arrow2").gameObject.SetActive(false);
                startBtn.transform.FindChild("Arrow").gameObject.SetActive(true);
                break;
            case 8:
                startBtn.transform.FindChild("Arrow").gameObject.SetActive(false);
                coinTarget2.gameObject.SendMessage("ShowParticle");
                GameManager.Instance.CoinSE();
                // The last step grants 1500 coins and waits a second before the scenario advances.
                GameManager.Instance.addMyCoin(1500);
                leftUI.transform.FindChild("ParameterFrame/Arrow").gameObject.SetActive(false);
                yield return new WaitForSeconds(1f);
                //End
                break;
            default:
                break;
            }
        }

        // Steps 1, 6, 7 and 8 advance the scenario with false, steps 2, 3 and 5 with true; step 4
        // and later steps do not advance it.
        switch ( tutorialCount ) {
        case 1: //敵タップを促す
        case 6: //フィーバーを受け取る
        case 7: //ゲームスタートを促す
        case 8: //ゲーム終了時
            GameManager.Instance.ScenarioTutorialNext( false );
            break;
        case 2: //敵出現
        case 3: //コイン出現
        case 5: //買ったアイテムを触らせない
            GameManager.Instance.ScenarioTutorialNext( true );
            break;
        default:
            break;
        }


    }

    //スクショ上げる奴
    public void ScreenShot() {
        Debug.Log("ScreenShot");
        HideObject();
        GameManager.Instance.dialog.ShowScreenShotDialog();
    }

    //Shotボタンの２秒間無敵タイマ
    private void ShotTimer() {
        shotTimerFlag = false;
    }

    //ライフタイムシステム----------------------------
    private void LifeTimerStart() {

        // The IsInvoking check keeps repeated calls from starting a second once-per-second
        // countdown.
        if ( lifeCount < 5 && !IsInvoking("LifeTimeCount")) {

            lifeTimerFlag = true;

            if ( lifeTime <= 0 ) {
                lifeTime = FixLifeNeedTime;
            }

            InvokeRepeating("LifeTimeCount", 1, 1);
        }
    }

    private void LifeTimeCount() {

        // With FixLifeNeedTime 300, the display counts down from 300 to 0, and the next tick adds
        // a life and restarts at 300 or stops at full.
        if ( lifeTime <= 0 ) {
            Debug.Log("ライフ1回復");
            addLifeCount(1);

            if( lifeCount >= 5 ) {
                Debug.Log("ライフMAX");

                lifeTimerFlag = false;
                lifeTime = 0;
                lifeTimer.setTime(0);
                CancelInvoke("LifeTimeCount");
                
            } else {
                Debug.Log("NEXTライフ");
                lifeTime = FixLifeNeedTime;
                lifeTimer.setTime(FixLifeNeedTime);
            }
        } else {
            lifeTimer.setTime(lifeTime -= 1);
        }
    }

    public void addLifeCount(int add) {

        lifeCount = Mathf.Clamp(lifeCount + add, 0, 5);

        // Lights the first lifeCount icons, e.g. 3 lights icons 0–2 and dims 3–4; lifes needs at
        // least five entries.
        for ( int i = 0; 5 > i ; i++ ) {
            if ( lifeCount - 1 >= i ) {
                lifes[i].spriteName = "life_on";  
            } else {
                lifes[i].spriteName = "life_off";
            }
        }

        if( lifeCount >= 5 ) {
            Debug.Log("ライフMAX");
            
            lifeTimerFlag = false;
            lifeTime = 0;
            lifeTimer.setTime(0);
            CancelInvoke("LifeTimeCount");
        }else {
            lifeTimerFlag = true;
        }
    }
        
    public void minusLifeCount() {
        addLifeCount(-1);
        LifeTimerStart();
    }

    void OnEnable() {
        Debug.Log ("Home OnEnable");
        // Picks one of four sprites, bt1 to bt4, because the upper bound 5 is exclusive.
        osusumeBtn.spriteName = string.Format("osusume_bt{0}", Random.Range (1, 5));

        //敵の処理-----------------------------------
        if (timeStampFlag) {
            // Credits the time spent while this object was inactive, using the stamp OnDisable
            // saved.
            ComfirmTimeStamp ();
        }
    }

    void OnDisable() {
        // Stops all counters on deactivation; the saved stamp lets ComfirmTimeStamp make up the
        // elapsed time on return.
        StopCoroutine("OutBreak");
        CancelInvoke("EnemyCreateCounter");
        CancelInvoke("LifeTimeCount");
        SaveTimeStamp();
    }

    private void ComfirmTimeStamp() {

        string timeStamp = GameManager.Instance.GetTimeStamp();

        // With no stored stamp there is nothing to credit and the timers are left as they are.
        if (timeStamp == null || timeStamp == string.Empty) {
            Debug.Log("ts : null");
            return;
        }

        Debug.Log("ts : " + timeStamp);

        timeStampFlag = false;

        //int時間増分
		int deltaTimeInt = (int)(System.DateTime.Now - System.DateTime.Parse(timeStamp, System.Globalization.CultureInfo.InvariantCulture)).TotalSeconds;

		Debug.Log ("アプリ外経過時間 : " + deltaTimeInt);
		Debug.Log ("Life          : " + lifeCount);
		Debug.Log ("表示タイム      : " + lifeTime);
		Debug.Log ("アプリ内経過時間 : " + (lifeCount * FixLifeNeedTime + lifeTime) );

        if (lifeTimerFlag) {
			//フィックスライフ時間 - 表示時間ライフ + 外経過時間(それまでの経過時間)
			int lifeDeltaTime = deltaTimeInt + (FixLifeNeedTime - lifeTime);

			int num = (lifeDeltaTime / FixLifeNeedTime);
			Debug.Log ("LIFE PLUS : " + num);

			if (num != 0)
				addLifeCount (num);

			if (lifeCount != 5) {
				lifeTime = FixLifeNeedTime - lifeDeltaTime % FixLifeNeedTime;
				Debug.Log ("LIFE TIME : " + lifeTime); 
			} else {
				lifeTime = 0;
			}
        }

        if (enemyTimerFlag) {
			// Removes the away time without going below zero; the call then either starts the wave
			// at once or takes off one more second.
			enemyTime = Mathf.Max(enemyTime - deltaTimeInt, 0);

            EnemyCreateCounter();
        }

    }

    public void SaveTimeStamp() {
        // Nothing is stamped during the tutorial.
        if ( GameManager.Instance.tutorialFlag ) {
            return;
        }

        if ((!timeStampFlag)) {

            // A stamp is written only if no unconsumed stamp exists and a countdown is running.
            if ( enemyTimerFlag || lifeTimerFlag ) {
                timeStampFlag = true;
                GameManager.Instance.SetTimeStamp();
            }
        }
    }

    public int getLocalPushFireTime() {
        // Seconds until all five lives are full, e.g. 1500 − (3 × 300 + (300 − 100)) = 400 for 3
        // lives with 100 s left.
        return LifeMaxTime - (lifeCount * FixLifeNeedTime + (FixLifeNeedTime - lifeTime));
    }

    void OnApplicationPause(bool pauseStatus) {
        // Pausing saves a stamp, and resuming credits it if one was saved.
        if (pauseStatus) {
            SaveTimeStamp();
        } else {
            if (timeStampFlag) 
                ComfirmTimeStamp();
        }
    }
}
