/*
 * When the player touches it, adds one to the fever count and runs the pickup effect.
 */
using UnityEngine;

public class Fever : Item
{
    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag.Equals("Player"))
        {
            SingletonMonoBehaviourFast<GameManager>.Instance.Play.addFever();

            getItem();
        }
    }
}
