/*
 * Stores Vector2 position sets set in the inspector for item layouts and returns one at random by
 * category. Awake groups the serialized arrays into short, long, special and hole sets. OnEnable
 * limits how many short and long sets the random pick may use, according to GameManager's
 * gameMode. The getters are meant to be called only after both have run.
 */
using UnityEngine;

public class ItemArray : MonoBehaviour
{
    [SerializeField]
    float spriteWidth;
    [SerializeField]
    float spriteHeight;
    [SerializeField]
    [Range(1, 10)]
    int countX;
    [SerializeField]
    [Range(1,10)]
    int countY;
    [SerializeField]
    [Range(1, 10)]
    int tempX;
    [SerializeField]
    [Range(1, 10)]
    int tempY;
    [SerializeField]
    int shortMax;
    [SerializeField]
    int longMax;
    [SerializeField]
    float spaceX;
    [SerializeField]
    float spaceY;
    [SerializeField]
    GameObject objParent;
    [SerializeField]
    GameObject createObj;
    [SerializeField]
    Vector2[] arrays_3_1;
    [SerializeField]
    Vector2[] arrays_3_2;

    [SerializeField]
    Vector2[] arrays_3_3_a;
    [SerializeField]
    Vector2[] arrays_3_3_b;
    [SerializeField]
    Vector2[] arrays_3_3_c;
    [SerializeField]
    Vector2[] arrays_5_1;
    [SerializeField]
    Vector2[] arrays_5_2;
    
    [SerializeField]
    Vector2[] arrays_5_3;

    [SerializeField]
    Vector2[] arrays_8_1;

    [SerializeField]
    Vector2[] arrays_8_2_a;
    [SerializeField]
    Vector2[] arrays_8_2_b;
    [SerializeField]
    Vector2[] arrays_8_2_c;
    [SerializeField]
    Vector2[] arrays_8_2_d;

    [SerializeField]
    Vector2[] arrays_8_3_a;
    [SerializeField]
    Vector2[] arrays_8_3_b;

    [SerializeField]
    Vector2[] arrays_j;

    [SerializeField]
    Vector2[] arrays_5_4;
    [SerializeField]
    Vector2[] arrays_5_5;

    Vector2[][] shortArrays = new Vector2[8][];
    Vector2[][] longArrays = new Vector2[7][];
    Vector2[][] spArrays = new Vector2[2][];
    Vector2[] holeArrays = new Vector2[1];

    void Awake()
    {
        FloorSetting();
    }

    void OnEnable()
    {
        // Mode 0 allows the first 5 short sets and the first 3 long sets; any other mode allows
        // all 8 and 7. These values overwrite whatever was serialized.
        shortMax = SingletonMonoBehaviourFast<GameManager>.Instance.gameMode == 0 ? 5 : 8;
        longMax = SingletonMonoBehaviourFast<GameManager>.Instance.gameMode == 0 ? 3 : 7;
    }

    void FloorSetting()
    {
        shortArrays[0] = arrays_3_1;
        shortArrays[1] = arrays_3_2;

        shortArrays[2] = arrays_3_3_a;
        shortArrays[3] = arrays_3_3_b;
        shortArrays[4] = arrays_3_3_c;

        shortArrays[5] = arrays_5_1;
        shortArrays[6] = arrays_5_2;

        shortArrays[7] = arrays_5_3;

        // Index order matters for the mode limit: with longMax 3, only arrays_8_1, arrays_8_2_c
        // and arrays_8_2_d can be picked.
        longArrays[0] = arrays_8_1;
        longArrays[1] = arrays_8_2_c;
        longArrays[2] = arrays_8_2_d;
        longArrays[3] = arrays_8_2_a;
        longArrays[4] = arrays_8_2_b;
        longArrays[5] = arrays_8_3_a;
        longArrays[6] = arrays_8_3_b;

        spArrays[0] = arrays_5_4;
        spArrays[1] = arrays_5_5;

        // Replaces the one-element array created at the field with a reference to arrays_j.
        holeArrays = arrays_j;
    }

    public Vector2[] getShortArray()
    {
        // Integer Random.Range excludes shortMax, so with shortMax 5 it returns indexes 0 to 4,
        // that is arrays_3_1 through arrays_3_3_c.
        return shortArrays[Random.Range(0, shortMax)];
    }

    public Vector2[] getLongArray()
    {
        return longArrays[Random.Range(0, longMax)];
    }

    public Vector2[] getSpArray()
    {
        return spArrays[Random.Range(0, 2)];
    }

    public Vector2[] getHoleArray()
    {
        return holeArrays;
    }
}
