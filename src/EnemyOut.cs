/*
 * On each enable, waits frame by frame until the assigned animation stops playing, then
 * deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class EnemyOut : MonoBehaviour
{
    [SerializeField]
    Animation anime;

    void OnEnable()
    {
        StartCoroutine(AnimationCheck());
    }

    IEnumerator AnimationCheck()
    {
        while (anime.isPlaying)
            yield return 0;

        gameObject.SetActive(false);
    }
}
