// Stand-in for the NGUI plug-in (Tasharen Entertainment's UI system): widgets that keep their text,
// colour, alpha and sprite name. Nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public virtual float alpha { get; set; } = 1f;
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int depth;
	public int width = 100, height = 100;

	/// <summary>The widget's alpha is its colour's alpha.</summary>
	public override float alpha { get { return color.a; } set { color.a = value; } }
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UIPanel : UIRect
{
	public int depth;
}

public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }
	public Camera uiCamera;
	public Side side = Side.Center;
}
