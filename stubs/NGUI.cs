// Stand-in for the NGUI widget kit: the label, sprite and slider widgets, NGUITools.SetActive and the
// scale, position and alpha tweens, with only the members the game's scripts use. Nothing is drawn; a
// tween moves its value frame by frame and stops at its end.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    /// <summary>A property, as NGUI's: the start types into a field with `LABEL set_text TEXT`.</summary>
    public string text { get; set; } = "";
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    public Color color = new Color(1f, 1f, 1f, 1f);
}

public class UISlider : MonoBehaviour
{
    float current;

    public float value
    {
        get { return current; }
        set { current = Mathf.Clamp(value, 0f, 1f); }
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}

/// <summary>
/// Moves a factor from 0 to 1 (forward) or back to 0 (reverse) over duration seconds while enabled,
/// applying the tweened value each frame; it sits still until played.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    float factor;
    int direction = 1;
    bool played;

    protected UITweener()
    {
        enabled = false;
    }

    public void PlayForward()
    {
        Play(1);
    }

    public void PlayReverse()
    {
        Play(-1);
    }

    public void Toggle()
    {
        Play(played ? -direction : 1);
    }

    public void ResetToBeginning()
    {
        factor = 0f;
        direction = 1;
        Apply(factor);
    }

    void Play(int dir)
    {
        direction = dir;
        played = true;
        enabled = true;
    }

    void Update()
    {
        played = true;
        factor = Mathf.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f);
        Apply(factor);
        if (factor == (direction > 0 ? 1f : 0f))
            enabled = false;
    }

    protected abstract void Apply(float f);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.one;

    protected override void Apply(float f)
    {
        transform.localScale = from * (1f - f) + to * f;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Apply(float f)
    {
        transform.localPosition = from * (1f - f) + to * f;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 0f;
    public float to = 1f;
    public float value;

    protected override void Apply(float f)
    {
        value = from * (1f - f) + to * f;
    }
}
