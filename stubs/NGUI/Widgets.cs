// Stand-in for the NGUI kit's widgets (UIWidget, UISprite, UILabel, UITexture): they draw nothing and
// hold what the code sets, so the start can print it.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100, height = 100, depth;
	public Color color = Color.white;
	public float alpha { get { return color.a; } set { color.a = value; } }
	public float aspectRatio { get { return (float)width / height; } }
	// No art to measure: the size stays.
	public void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public void SetDimensions(int w, int h) { width = w; height = h; }
}
