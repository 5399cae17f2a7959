/*
 * Enemy that drifts at a constant velocity while active and is headshot when the player touches
 * it.
 */
using UnityEngine;

public class FlyEnemy : Enemy
{
    [SerializeField]
    Transform myTrans;
    [SerializeField]
    Vector2 moveSpeed;


    void OnEnable()
    {
        InvokeRepeating("Move", .5f, .032f);
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    void Move()
    {
        // Each tick scales moveSpeed by the .032 s repeat interval, so moveSpeed acts as units per
        // second.
        myTrans.Translate(moveSpeed * .032f);
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag.Equals("Player"))
        {
            HeadShot();
        }
    }
}
