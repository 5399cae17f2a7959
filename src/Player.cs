/*
 * Controls the running character: double jump, landing, and the reactions to tagged triggers.
 * jumpCount is the shared state: Land resets it on any collision, Jump raises it, and the trigger
 * handlers set it directly to block or allow jumps. Hits and goals are reported to GameManager's
 * play part, which drives game over, fever end and clear.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour
{
    [SerializeField]
    bool controllFlag;
    [SerializeField]
    UISprite character;
    [SerializeField]
    Transform body;

    [SerializeField]
    Rigidbody2D rigid2d;
    [SerializeField]
    UISpriteAnimation spAnime;
    [SerializeField]
    TweenRotation rotateAnime;

    [SerializeField]
    int jumpCount;
    [SerializeField]
    string jumpSpName;
    [SerializeField]
    Vector2 jumpPower;

    [SerializeField]
    GameObject dEffect;

    [SerializeField]
    GameObject plaster;

    [SerializeField]
    GameObject dust;

    [SerializeField]
    Animation PlayerClear;

    void OnEnable()
    {
        // Resets jump state before control is restored, so a new run starts grounded.
        Land();
        controllFlag = true;
        transform.localPositionXY(0f, -110);
        body.localPositionXY(0f, 0f);
        GetComponent<Collider2D>().isTrigger = false;
        rigid2d.fixedAngle = true;
        rigid2d.velocity = new Vector2(0f, 0f);
        body.rotation = Quaternion.identity;
        transform.rotation = Quaternion.identity;
        dEffect.SetActive(false);
        plaster.SetActive(false);

        // Sprite names embed the character number padded to two digits, e.g. character 3 gives
        // run03_1 and twojump03.
        character.spriteName = string.Format("run{0:d2}_1", SingletonMonoBehaviourFast<GameManager>.Instance.getChara());
        jumpSpName = string.Format("twojump{0:d2}", SingletonMonoBehaviourFast<GameManager>.Instance.getChara());
        spAnime.namePrefix = string.Format("run{0:d2}_", SingletonMonoBehaviourFast<GameManager>.Instance.getChara());
    }


    public void Jump()
    {
        // At most two jumps before landing; the value 3 set on damage also blocks jumping.
        if (jumpCount >= 2 || !controllFlag)
            return;

        dust.SetActive(false);

        jumpCount++;
        spAnime.enabled = false;

        rigid2d.velocity = jumpPower;

        // Only the second jump spins and switches to the double-jump sprite; Land turns the spin
        // off and resets the rotation.
        if (jumpCount == 2)
        {
            rotateAnime.enabled = true;
            character.spriteName = jumpSpName;
        }

    }

    void Land()
    {
        if (jumpCount > 0)
        {
            rotateAnime.enabled = false;
            body.rotation = Quaternion.identity;
        }
        dust.SetActive(true);
        jumpCount = 0;
        spAnime.enabled = true;
    }

    void OnCollisionEnter2D(Collision2D c)
    {
        Land();
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag.Equals("Item"))
            return;

        if (c.tag.Equals("Damage"))
        {
            SingletonMonoBehaviourFast<GameManager>.Instance.StrikeSE();
            // 3 keeps Jump blocked, and turning the collider into a trigger and freeing rotation
            // lets the body tumble through the ground after the impulse.
            jumpCount = 3;
            dust.SetActive(false);
     
            SingletonMonoBehaviourFast<GameManager>.Instance.DamageSE();
            SingletonMonoBehaviourFast<GameManager>.Instance.Play.setGameOver();
            controllFlag = false;
            GetComponent<Collider2D>().isTrigger = true;
            rigid2d.fixedAngle = false;
            rigid2d.AddForceAtPosition(new Vector2(.5f, 2f), Vector2.right * 1f, ForceMode2D.Impulse);

            dEffect.SetActive(true);
            // The hit effect is placed halfway between the player and the object hit, and after
            // 0.25 s HideEffect replaces it with the plaster.
            dEffect.transform.positionXY((c.gameObject.transform.position + transform.position) / 2f);


            Invoke("HideEffect", .25f);
        }

        if (c.tag.Equals("Enemy"))
        {
            // Stomping an enemy bounces at jumpPower / 1.25 (e.g. (0, 10) gives (0, 8)) and leaves
            // one jump available.
            jumpCount = 1;
            rigid2d.velocity = jumpPower / 1.25f;
            SingletonMonoBehaviourFast<GameManager>.Instance.addKnockPlayEnemy();
        }

        if (c.tag.Equals("Ignore"))
        {
            controllFlag = false;
        }

        if (c.tag.Equals("GameOver"))
        {
            if (SingletonMonoBehaviourFast<GameManager>.Instance.Play.getStartFlag())
            {
                SingletonMonoBehaviourFast<GameManager>.Instance.Play.GameOver();
                controllFlag = false;
                // Restores solid collision and an upright pose so the body stops tumbling once
                // game over starts.
                GetComponent<Collider2D>().isTrigger = false;
                rigid2d.fixedAngle = true;
                body.rotation = Quaternion.identity;
                transform.rotation = Quaternion.identity;
                dEffect.SetActive(false);
                plaster.SetActive(false);
            }
            
        }


        if (c.tag.Equals("Fever"))
        {
            SingletonMonoBehaviourFast<GameManager>.Instance.Play.FeverEnd();
        }

        if (c.tag.Equals("GameClear"))
        {
            controllFlag = false;
            StartCoroutine("AnimationCheck");
            SingletonMonoBehaviourFast<GameManager>.Instance.Play.GameClear();
            

        }
    }

    IEnumerator AnimationCheck()
    {
        // Waits until Land has run, that is until the player touches the ground, before playing
        // the clear animation; after it finishes, the play part ends the game.
        while (jumpCount != 0)
            yield return 0;

        PlayerClear.Play();

        while (PlayerClear.isPlaying)
            yield return 0;

        SingletonMonoBehaviourFast<GameManager>.Instance.Play.GameEnd();
    }

    void HideEffect()
    {
        dEffect.SetActive(false);
        plaster.SetActive(true);
    }
}
