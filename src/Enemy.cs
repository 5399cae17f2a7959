/*
 * HeadShot hides the enemy and spawns a hit effect at its position.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    
    protected void HeadShot()
    {

        gameObject.SetActive(false);

        // ShowEffect also adds the knock bonus to experience.
        SingletonMonoBehaviourFast<GameManager>.Instance.Play.ShowEffect(transform.position);

       
    }
}
