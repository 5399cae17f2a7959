/*
 * Enemy that wanders between random points inside GameManager's LeftX to RightX and BottomY to
 * TopY bounds. OnEnable schedules MoveEnemy after 0.5 s. Each linear 6 s tween calls Complete,
 * which schedules the next move 1.5 s later, and OnDisable cancels both the pending call and the
 * tween.
 */
using UnityEngine;

public class TapEnemy : MonoBehaviour
{
    public int type;
    [SerializeField] Transform myTrans;
    [SerializeField] Transform childTrans;
    [SerializeField] CircleCollider2D circle;
    [SerializeField] SpriteRenderer spr;
    [SerializeField] UI2DSpriteAnimation anime;

    /// <summary>
    /// Reconfigures an instance: collider shape, two animation frames (frames needs at least two
    /// entries), frame rate and child scale, and resets the child to local y -85.
    /// </summary>
    public void ChangeType(int tp, Vector2 center, float radius, Sprite sp1, Sprite sp2, int rate, float scale)
    {
        type = tp;
        circle.offset = center;
        circle.radius = radius;
        spr.sprite = sp1;
        anime.frames[0] = sp1;
        anime.frames[1] = sp2;
        anime.framesPerSecond = rate;
        childTrans.setScaleXY(scale);
        childTrans.localPositionY(-85);

    }

    void OnEnable()
    {
        Invoke("MoveEnemy", .5f);
    }

    void OnDisable()
    {
        CancelInvoke("MoveEnemy");
        iTween.Stop(gameObject);
    }

    void MoveEnemy()
    {
        float x = Random.Range(SingletonMonoBehaviourFast<GameManager>.Instance.LeftX, SingletonMonoBehaviourFast<GameManager>.Instance.RightX);
        float y = Random.Range(SingletonMonoBehaviourFast<GameManager>.Instance.BottomY, SingletonMonoBehaviourFast<GameManager>.Instance.TopY);
        // Faces toward the target, passing true when it lies to the right of the current position.
        if (x > myTrans.position.x)
        {
            myTrans.turnRotateY(true);
        }
        else
        {
            myTrans.turnRotateY(false);
        }
        iTween.MoveTo(gameObject, iTween.Hash("x", x, "y", y, "z", y, "time", 6.0f, "oncomplete", "Complete", "easetype", iTween.EaseType.linear));   

    }

    void Complete()
    {
        Invoke("MoveEnemy", 1.5f);
    }
}
