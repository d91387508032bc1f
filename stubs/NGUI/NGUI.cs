// Stand-in for NGUI: the four widget classes the game's scripts use, holding their values for the
// start to show. No drawing, atlases or tweening; a label shows when its object is active, it is
// enabled and it lies on the screen.
using UnityEngine;

/// <summary>What UILabel and UISprite share: a tint.</summary>
public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
}

public class UISlider : MonoBehaviour
{
    public float value;
}

/// <summary>Fades its widget in and out while enabled.</summary>
public class TweenAlpha : MonoBehaviour
{
}
