/*
 * Holds float arrays set in the inspector and hands them out by length class. Start copies the
 * serialized arrays into the short, middle and long jagged arrays, so the getters return empty
 * slots until Start has run.
 */
using UnityEngine;

public class EnemyArray : MonoBehaviour
{
    [SerializeField]
    float spriteWidth;
    [SerializeField]
    float spriteHeight;
    [SerializeField]
    [Range(1, 10)]
    int check;
    [Range(1, 10)]
    [SerializeField]
    int tempCheck;

    [Range(1, 10)]
    [SerializeField]
    int selectEnemy;
    [SerializeField]
    int countX;
    [SerializeField]
    float spaceX;
    [SerializeField]
    GameObject objParent;

    [SerializeField]
    UISprite[] enemySps;

    [SerializeField]
    float[] arrays_1;
    [SerializeField]
    float[] arrays_2_180;
    [SerializeField]
    float[] arrays_3_140;
    [SerializeField]
    float[] arrays_4_160;

    float[][] shortArrays = new float[1][];
    float[][] middleArrays = new float[2][];
    float[][] longArrays = new float[1][];
  

    // Use this for initialization
    void Start()
    {
        shortArrays[0] = arrays_1;
        middleArrays[0] = arrays_2_180;
        middleArrays[1] = arrays_3_140;
        longArrays[0] = arrays_4_160;
    }

    public float[] getShortArray()
    {
        return shortArrays[0];
    }

    public float[] getMiddleArray()
    {
        // Random.Range with ints excludes the upper bound, so this returns middleArrays[0] or
        // middleArrays[1] with equal chance.
        return middleArrays[Random.Range(0, 2)];
    }
    
    public float[] getLongArray()
    {
        return longArrays[0];
    }
}
