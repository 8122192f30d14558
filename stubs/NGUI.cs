// Stand-in for the NGUI package, not the real package: widgets keep their values, sprite
// animations play their frames, grids lay out children, listeners forward clicks and springs move.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public string spriteName = string.Empty;
    public float alpha = 1;
    public Color color = Color.white;
}

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}

/// <summary>Plays frameCount frames (the stand-in's own count of sprites with namePrefix) and
/// stops at the end unless it loops.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    public string namePrefix = string.Empty;
    public int framesPerSecond = 30;
    public bool loop = true;
    public int frameCount = 1;
    private bool active = true;
    private float time;

    public bool isPlaying { get { return enabled && active; } }

    public void Reset()
    {
        active = true;
        time = 0;
    }

    void Update()
    {
        if (!active) return;
        time += Time.deltaTime * framesPerSecond;
        if (time < frameCount) return;
        if (loop) time -= frameCount;
        else active = false;
    }
}

public class UIImageButton : MonoBehaviour
{
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200;
    public float cellHeight = 200;

    /// <summary>Lays the children out one cell apart, in their order.</summary>
    public void Reposition()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(i * cellWidth, 0, t.localPosition.z)
                : new Vector3(0, -i * cellHeight, t.localPosition.z);
        }
    }
}

public class UIScrollBar : MonoBehaviour
{
    public float scrollValue;
}

public class UIScrollView : MonoBehaviour
{
    public UIScrollBar verticalScrollBar;
    /// <summary>True while the player presses the view.</summary>
    public bool MPressed;
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class UIPlaySound : MonoBehaviour
{
    public AudioClip audioClip;
}

public class UICamera : MonoBehaviour
{
    /// <summary>Where the last touch hit; the host sets it.</summary>
    public static RaycastHit lastHit;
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

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }
}

/// <summary>Moves its object's local position toward target while enabled, then turns itself off.</summary>
public class SpringPosition : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10;

    void Update()
    {
        transform.localPosition = Vector3.Lerp(transform.localPosition, target, strength * Time.deltaTime);
        if ((transform.localPosition - target).magnitude < 0.01f)
        {
            transform.localPosition = target;
            enabled = false;
        }
    }
}
