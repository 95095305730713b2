// Replacement for NGUI, the UI toolkit that main.cs is written on (global namespace, as NGUI has
// it). Only the members that main.cs and the start call: labels hold text, lists lay out nothing
// and tweens play nothing, as there is no renderer; clicks are delivered by the start.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color32 color = new Color32(255, 255, 255, 255);
}

public class UITable : MonoBehaviour
{
    public void Reposition()
    {
    }
}

public class UIGrid : MonoBehaviour
{
    public void Reposition()
    {
    }
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UI2DSprite : MonoBehaviour
{
}

public class UIScrollView : MonoBehaviour
{
    public void Scroll(float delta)
    {
    }

    public void UpdatePosition()
    {
    }
}

public class UITweener : MonoBehaviour
{
    public void ResetToBeginning()
    {
    }

    public void PlayForward()
    {
    }
}

public class TweenScale : UITweener
{
}

public class TweenAlpha : UITweener
{
}

public static class NGUITools
{
    /// <summary>
    /// Removes the children at once, so childCount drops at once.
    /// </summary>
    public static void DestroyChildren(Transform t)
    {
        while (t.childCount > 0)
        {
            t.GetChild(0).parent = null;
        }
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    /// <summary>
    /// The listener of go, added when it has none.
    /// </summary>
    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }
}
