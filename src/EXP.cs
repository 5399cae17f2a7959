/*
 * When the player touches it, adds the serialized point value to play experience and runs the
 * pickup effect.
 */
using UnityEngine;

public class EXP : Item
{
    [SerializeField]
    int point;

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag.Equals("Player"))
        {
            SingletonMonoBehaviourFast<GameManager>.Instance.Play.addExp(point);

            getItem();
        }
    }
}
