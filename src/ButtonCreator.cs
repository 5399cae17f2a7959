/*
 * Copies a button template once for every direct child of this object and places each copy under a
 * chosen parent at that child's world position. Each copy takes the child's name, sprite, draw
 * depth and collider bounds, so an existing layout becomes a set of template buttons.
 * ButtonToButton reads children that carry UIButton and 3D colliders, and SpriteToButton reads
 * children that carry UISprite and 2D colliders.
 */
using UnityEngine;

public class ButtonCreator : MonoBehaviour {

	public GameObject btn;
	public Transform parent;

	void Start () {
        ButtonToButton();
    }
	
	void ButtonToButton(){
        foreach (Transform child in transform)
        {
            UIButton uibtn = child.GetComponent<UIButton>();
            GameObject tGo = Instantiate(btn) as GameObject;

            tGo.name = uibtn.name;

            tGo.transform.parent = parent;
            tGo.transform.setScaleXY(1);
            // The position is set in world space after reparenting, so the copy lands on the child
            // whatever the parent's own transform is.
            tGo.transform.position = child.position;

            UIButton button = tGo.GetComponent<UIButton>();
            button.normalSprite = uibtn.normalSprite;
            button.transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
            // The template's first child is the sprite that gets the depth, which is read from the
            // source child's first child.
            button.transform.GetChild(0).GetComponent<UISprite>().depth = child.GetChild(0).GetComponent<UISprite>().depth;

            Vector3 center = uibtn.GetComponent<BoxCollider>().center;
            Vector3 size = uibtn.GetComponent<BoxCollider>().size;
            tGo.GetComponent<BoxCollider>().center = center;
            tGo.GetComponent<BoxCollider>().size = size;

        }
    }
    void SpriteToButton()
    {
        foreach (Transform child in transform)
        {
            UISprite uisprite = child.GetComponent<UISprite>();
            GameObject tGo = Instantiate(btn) as GameObject;

            tGo.name = uisprite.name;

            tGo.transform.parent = parent;
            tGo.transform.setScaleXY(1);
            tGo.transform.position = child.position;

            UIButton button = tGo.GetComponent<UIButton>();
            button.normalSprite = uisprite.spriteName;
            button.transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
            button.transform.GetChild(0).GetComponent<UISprite>().depth = uisprite.depth;

            // The 2D offset and size are Vector2 values that widen to Vector3 with z set to 0.
            Vector3 center = uisprite.GetComponent<BoxCollider2D>().offset;
            Vector3 size = uisprite.GetComponent<BoxCollider2D>().size;
            tGo.GetComponent<BoxCollider>().center = center;
            tGo.GetComponent<BoxCollider>().size = size;
        }
    }
}
