/*
 * Base for pickups: getItem swaps the sprite to effectName, and 0.2 s later showEffect hides the
 * object and restores itemName, so the item sprite shows again when the object is reactivated.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    [SerializeField]
    UISprite mySprite;
    [SerializeField]
    string itemName;
    [SerializeField] string effectName;

    protected void getItem()
    {
        mySprite.spriteName = effectName;
        mySprite.MakePixelPerfect();
        Invoke("showEffect", .2f);
    }

    void showEffect()
    {
        gameObject.SetActive(false);
        mySprite.spriteName = itemName;
        mySprite.MakePixelPerfect();
    }
}
