// Stand-in for NGUI: the widgets, containers and the obfuscation marker the game's files name,
// holding their values (text, sprite name, fill, depth, slider and input values). Nothing is drawn.
using System;
using UnityEngine;

/// <summary>Tells an obfuscator to keep the marked type's names.</summary>
public class DoNotObfuscateNGUI : Attribute
{
}

/// <summary>Base of the drawn widgets: colour, depth and size.</summary>
public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;

    /// <summary>Snaps the widget to whole pixels: position, scale and size are rounded.</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
        Vector3 s = transform.localScale;
        transform.localScale = new Vector3(Mathf.Round(s.x), Mathf.Round(s.y), Mathf.Round(s.z));
    }
}

/// <summary>A bitmap font asset a label can use.</summary>
public class UIFont : MonoBehaviour
{
}

public class UILabel : UIWidget
{
    private string m_text = "";

    public UIFont bitmapFont;

    public string text
    {
        get { return m_text; }
        set { m_text = value ?? ""; }
    }
}

public class UISprite : UIWidget
{
    private float m_fillAmount = 1f;

    public string spriteName;

    /// <summary>How much of a filled sprite shows, 0 to 1.</summary>
    public float fillAmount
    {
        get { return m_fillAmount; }
        set { m_fillAmount = Mathf.Clamp01(value); }
    }
}

public class UITexture : UIWidget
{
}

/// <summary>A drawing layer: widgets under it draw in its depth order.</summary>
public class UIPanel : MonoBehaviour
{
    public int depth;
}

/// <summary>A text field.</summary>
public class UIInput : MonoBehaviour
{
    private string m_value = "";

    public string value
    {
        get { return m_value; }
        set { m_value = value ?? ""; }
    }
}

public class UISlider : MonoBehaviour
{
    private float m_value;

    /// <summary>The slider position, 0 to 1.</summary>
    public float value
    {
        get { return m_value; }
        set { m_value = Mathf.Clamp01(value); }
    }
}

/// <summary>Tints its target on hover and press.</summary>
public class UIButtonColor : MonoBehaviour
{
}

public class UIButton : UIButtonColor
{
}

/// <summary>Lays its children out in a grid.</summary>
public class UIGrid : MonoBehaviour
{
}

public class UIScrollView : MonoBehaviour
{
}

/// <summary>Lets dragging this widget scroll the scroll view it sits in.</summary>
public class UIDragScrollView : MonoBehaviour
{
}

/// <summary>Receives NGUI's input events for its object.</summary>
public class UIEventListener : MonoBehaviour
{
}
