// Stand-in for the NGUI widgets: only the members the game's scripts call. Widgets hold the
// values a renderer would draw; TweenAlpha fades its widget back and forth while enabled, and
// UIEventListener.onClick is what a tap on the object calls.
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public float alpha = 1f;
}

public class UIWidget : UIRect
{
    public int height = 100;
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIPanel : UIRect
{
    public float height = 100f;
    /// <summary>Centre x, y and size z (width), w (height) of the clipped area.</summary>
    public Vector4 finalClipRegion;
}

public class UIProgressBar : MonoBehaviour
{
    public float value = 1f;
}

public class TweenAlpha : MonoBehaviour
{
    public float from = 1f;
    public float to = 0f;
    public float duration = 0.5f;
    private float elapsed;

    /// <summary>Starts the fade over from the beginning.</summary>
    public void Play()
    {
        elapsed = 0;
        enabled = true;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float f = elapsed / duration % 2f;
        if (f > 1f)
            f = 2f - f;
        GetComponent<UIRect>().alpha = from + (to - from) * f;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}
