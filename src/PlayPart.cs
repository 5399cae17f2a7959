/*
 * Runs one play session: loading screen, how-to screen, start animation, play, fever, clear or
 * game over, and the move to the result or home screen. Awake combines the background and
 * MoveObjects start and stop calls into two delegates, so every start, pause, resume and end moves
 * both together. Counters for experience, coins and fever live here and are updated by pickups and
 * enemies. startFlag lets clear and game over act only after GameStart, and overFlag stops fever
 * counting once the player has been damaged.
 */
using UnityEngine;
using System.Collections;

public class PlayPart : MonoBehaviour
{
    [SerializeField]
    bool debugMode;
    [SerializeField]
    public GameObject player;
    bool startFlag;
    bool clearFlag;
    bool overFlag;

    [SerializeField]
    Number exp;
    [SerializeField]
    Number coin;
    [SerializeField]
    UISprite name;
    [SerializeField]
    UISprite chara;
    [SerializeField]
    UISprite fever;

    [HideInInspector]
    public int eCount;
    [HideInInspector]
    public int cCount;

    [HideInInspector]
    public int knockCoin;

    [SerializeField]
    int fCount;

    [SerializeField]
    GameObject mainUI;

    [SerializeField]
    GameObject blackBand;

    [SerializeField]
    GameObject bgMove;

    [SerializeField]
    GameObject dim;

    [SerializeField]
    MoveObjects mo;

    [SerializeField]
    GameObject howToFrame;

    [SerializeField]
    GameObject pFrame;

    [SerializeField]
    CameraControll cc;

    float tempTimeScale;

    delegate void OnMoveStart();
    private OnMoveStart onMoveStart = null;

    delegate void OnMoveStop();
    private OnMoveStop onMoveStop = null;

    [SerializeField]
    Animation gameFever;

    [SerializeField]
    Animation gameClear;

    [SerializeField]
    Animation gameOver;

    [SerializeField]
    GameObject loading;

    void Awake()
    {
        BgMove background = bgMove.GetComponent<BgMove>();
        onMoveStart = new OnMoveStart(background.MoveStart);
        onMoveStart += new OnMoveStart(mo.MoveStart);
        onMoveStop = new OnMoveStop(background.MoveStop);
        onMoveStop += new OnMoveStop(mo.MoveStop);
    }

     void OnEnable()
    {
        // Only the SetActive call is guarded by this if; every reset below runs on each enable.
        if (!player.activeSelf)
            player.SetActive(true);
            startFlag = false;
            clearFlag = false;
            overFlag = false;
            eCount = 0;
            cCount = 0;
            fCount = 0;
            // The knock bonus is read once per session and awarded for each enemy headshot through
            // ShowEffect.
            knockCoin = SingletonMonoBehaviourFast<GameManager>.Instance.getKnockBonus();
            loading.SetActive(true);
            Invoke("LoadEnd",3f);            
            // Character 7 yields playname_07 and playchara_07.
            name.spriteName = string.Format("playname_{0:d2}", SingletonMonoBehaviourFast<GameManager>.Instance.getChara());
            chara.spriteName = string.Format("playchara_{0:d2}", SingletonMonoBehaviourFast<GameManager>.Instance.getChara());
            name.MakePixelPerfect();
            chara.MakePixelPerfect();

       
        if (!debugMode)
        {
            mainUI.SetActive(false);
            blackBand.SetActive(true);
            // Black bands sit just inside the top and bottom while the how-to frame is shown;
            // debug mode skips straight to GameStart.
            blackBand.transform.FindChild("Top").localPositionY(-2f);
            blackBand.transform.FindChild("Bottom").localPositionY(2f);
            howToFrame.SetActive(true);
        }
        else
        {
            GameStart();
        }
    }

     void LoadEnd()
     {
         loading.SetActive(false);
         SingletonMonoBehaviourFast<GameManager>.Instance.DialogSE();
     }

    void HideHowTo()
    {
        howToFrame.SetActive(false);
        
        StartCoroutine("StartAnimeCheck");
    }

    /// <summary>
    /// Waits for the end of the frame before playing StartAnimation, plays the animal sound 1.25 s
    /// in, then polls each frame until the animation ends and starts the game.
    /// </summary>
    IEnumerator StartAnimeCheck()
    {
		yield return new WaitForEndOfFrame();
		GetComponent<Animation>().Play("StartAnimation");

        yield return new WaitForSeconds(1.25f);

        SingletonMonoBehaviourFast<GameManager>.Instance.AnimalSE();
        
        while (GetComponent<Animation>().IsPlaying("StartAnimation"))
            yield return 0;
        
        GameStart();

    }
    void GameStart()
    {
        SingletonMonoBehaviourFast<GameManager>.Instance.ChangeBGM(GameManager.PlayAudio.game);
        mainUI.SetActive(true);
        blackBand.SetActive(false);
        cc.MoveOk();
        mo.GameStart();

        // Starts background and object movement together through the combined delegate.
        onMoveStart();

        startFlag = true;
    }



    public void GameClear()
    {
        if (!startFlag)
            return;

        // ShowResult later passes clearFlag to GameManager; the end of the run comes from Player
        // once its clear animation finishes.
        clearFlag = true;

        onMoveStop();
        gameClear.gameObject.SetActive(true);

        StartCoroutine("GameClearAnimationCheck");
    }

    IEnumerator GameClearAnimationCheck()
    {
        SingletonMonoBehaviourFast<GameManager>.Instance.ClearSE();
        gameClear.Play();

        while (gameClear.isPlaying)
            yield return 0;

    }

    public void GameOver()
    {
        if (!startFlag)
            return;

        onMoveStop();
        gameOver.gameObject.SetActive(true);

        StartCoroutine("GameOverAnimationCheck");
    }

    IEnumerator GameOverAnimationCheck()
    {
        SingletonMonoBehaviourFast<GameManager>.Instance.GameOverSE();
        gameOver.Play();

        while (gameOver.isPlaying)
            yield return 0;

        // Invoke uses scaled time, so this 2 s delay stretches or shrinks with Time.timeScale.
        Invoke("GameEnd", 2f);
    }

    public void GameEnd()
    {
       // The result display waits until GameManager's loading step calls ShowResult.
       SingletonMonoBehaviourFast<GameManager>.Instance.LoadingStart(ShowResult);
    }

    void ShowResult()
    { 
        //init
        exp.setCount(0);
        coin.setCount(0);
        fever.spriteName = "count_fever" + 0;
        gameClear.gameObject.SetActive(false);
        gameOver.gameObject.SetActive(false);
        //result
        SingletonMonoBehaviourFast<GameManager>.Instance.ShowResult(clearFlag);
    }

    void Pause()
    {
        // No pause while the clear or game over animation object is active.
        if (gameOver.gameObject.activeSelf || gameClear.gameObject.activeSelf)
            return;

        SingletonMonoBehaviourFast<GameManager>.Instance.PauseBGM();

        // The previous scale is saved so Resume returns to it, e.g. 1.3 during fever rather than
        // 1.
        tempTimeScale = Time.timeScale;
        Time.timeScale = 0;
        pFrame.SetActive(true);

        onMoveStop();
    }

    void Resume()
    {
        Time.timeScale = tempTimeScale;
        SingletonMonoBehaviourFast<GameManager>.Instance.ResumeBGM();
        pFrame.SetActive(false);

        onMoveStart();
    }

    public void BackHome()
    {
        if (SingletonMonoBehaviourFast<GameManager>.Instance.tutorialFlag)
            return;

        player.SetActive(false);
        startFlag = false;
        Time.timeScale = 1.0f;
        pFrame.SetActive(false);

        exp.setCount(0);
        coin.setCount(0);
        fever.spriteName = "count_fever" + 0;

        // fCount is 3 or more only while fever is running, since FeverEnd resets it, so this
        // clears the fever dimming on the way home.
        if (fCount >= 3)
            dim.SetActive(false);

        SingletonMonoBehaviourFast<GameManager>.Instance.HideAdfuriBannerCenter();
        SingletonMonoBehaviourFast<GameManager>.Instance.LoadingStartAuto(SingletonMonoBehaviourFast<GameManager>.Instance.BackHome);
    }

    public bool getStartFlag()
    {
        return startFlag;
    }

    public void setGameOver()
    {
        overFlag = true;
    }

    public void ShowEffect(Vector2 vec)
    {
        mo.CreateEffect(vec);
        // Each headshot adds the session's knock bonus to experience.
        addExp(knockCoin);
    }

    public void addExp(int count)
    {

        SingletonMonoBehaviourFast<GameManager>.Instance.CoinSE();
        eCount += count;

        exp.setCount(eCount);
    }

    public void addCoin(int count)
    {

        SingletonMonoBehaviourFast<GameManager>.Instance.CoinSE();
        cCount += count;

      
        coin.setCount(cCount);

    }

    public void addFever()
    {
        // After setGameOver, fever items no longer count.
        if (overFlag)
            return;

        fCount++;

        SingletonMonoBehaviourFast<GameManager>.Instance.PieSE();

        setFeverCount();

        // Fever starts exactly on the third item; later items before FeverEnd only raise fCount,
        // and setFeverCount keeps the displayed count capped at 3.
        if (fCount == 3)
        {
            FeverStart();
            
        }
    }

    void setFeverCount()
    {
        fever.spriteName = "count_fever" +  Mathf.Min(3,fCount);
    }

    void FeverStart()
    {
        // Fever speeds the whole game to 1.3 times normal until FeverEnd sets it back to 1.
        Time.timeScale = 1.3f;

        mo.FeverModeStart();

        dim.SetActive(true);

        gameFever.gameObject.SetActive(true);

        StartCoroutine("FeverAnimationCheck");
    }

    IEnumerator FeverAnimationCheck()
    {
        SingletonMonoBehaviourFast<GameManager>.Instance.FeverSE();
        gameFever.Play();

        while (gameFever.isPlaying)
            yield return 0;

        gameFever.gameObject.SetActive(false);
    }

    public void FeverEnd()
    {
        Time.timeScale = 1.0f;
        fCount = 0;
        mo.FeverModeEnd();
        setFeverCount();

        dim.SetActive(false);
    }
    

}
