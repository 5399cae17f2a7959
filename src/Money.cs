/*
 * When the player touches it, adds one coin to the play total and runs the pickup effect.
 */
using UnityEngine;

public class Money : Item
{
    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag.Equals("Player"))
        {
            SingletonMonoBehaviourFast<GameManager>.Instance.Play.addCoin(1);

            getItem();
        }
    }
}
