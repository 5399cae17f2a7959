/*
 * Keeps at most one button pressed. OnButton releases any earlier button, blocks other taps
 * through the game manager, lifts the button's sprites above the rest, swaps its sprite and
 * enlarges it. OffButton undoes this and does nothing when no button is held.
 */
using UnityEngine;

public class ButtonsDepth : MonoBehaviour {

    int tempDepth;
    UIButton tempButton;
    UISprite tempBack;
    UISprite tempText;
    public void OnButton(GameObject obj){
        
        Debug.Log("ONButton");
        UIButton button = obj.GetComponent<UIButton>();
        UISprite backSprite = obj.transform.GetChild(0).GetComponent<UISprite>();
        UISprite textSprite = obj.transform.GetChild(1).GetComponent<UISprite>();
        
        if (tempButton)
        {
            OffButton();
        }
        SingletonMonoBehaviourFast<GameManager>.Instance.TapIgnore(true);
        tempButton = button;
        tempBack = backSprite;
        tempText = textSprite;
        // Only the background depth is remembered; the text depth is set back to a fixed value
        // instead.
        tempDepth = backSprite.depth;

        textSprite.depth = 77;
        backSprite.depth = 76;
        
        button.normalSprite = "p_bt_on";
        button.transform.setScaleXY(1.25f);
    }
    public void OffButton()
    {

        Debug.Log("OFFButton");
        if (!tempButton) return;

        SingletonMonoBehaviourFast<GameManager>.Instance.TapIgnore(false);

        tempButton.normalSprite = "p_bt_off";
        tempButton.transform.setScaleXY(1);
        tempBack.depth = tempDepth;
        tempText.depth = 74;
        tempButton = null;
        tempBack = null;
        tempText = null;
    }
}
