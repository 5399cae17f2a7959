/*
 * Logs the name of any object tagged Enemy that collides with this one.
 */
using UnityEngine;

public class GameOver : MonoBehaviour
{


    void OnCollisionEnter2D(Collision2D c)
    {
        if (c.gameObject.tag.Equals("Enemy"))
        {
            Debug.Log("name : " + c.gameObject.name);

        }
    }
}
