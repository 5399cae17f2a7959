/*
 * Enemy that walks at a fixed speed, hops when it touches an Ignore-tagged trigger, is headshot by
 * the player, and deactivates itself once it falls below local y -500.
 */
using UnityEngine;

public class JumpMoveEnemy : Enemy
{
    [SerializeField]
    Transform myTrans;
    [SerializeField]
    Rigidbody2D rigid2d;
    [SerializeField]
    Vector2 moveSpeed;
    [SerializeField]
    Vector2 jumpPower;
    
   void OnEnable()
    {
        InvokeRepeating("Move", 1f, .035f);
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    void Move()
    {
        // Deactivating here also stops the repeating Move through OnDisable.
        if(myTrans.localPosition.y < -500)
        {
            gameObject.SetActive(false);
        }
        else
        {
            myTrans.Translate(moveSpeed * .035f);
        }
       

    }

    void Jump()
    {
        rigid2d.velocity = jumpPower;
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag.Equals("Player"))
        {
            HeadShot();
        }

        if (c.tag.Equals("Ignore"))
        {
            Jump();
        }
    }
}
