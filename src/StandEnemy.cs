/*
 * Stationary enemy that is headshot when the player touches it.
 */
using UnityEngine;

public class StandEnemy : Enemy
{
    


    void OnTriggerEnter2D(Collider2D c)
    {
        if(c.tag.Equals("Player"))
        {
            HeadShot();
        }
    }
}
