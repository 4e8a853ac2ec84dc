/* Stands in for NGUI's UITweener: runs a factor 0..1 over duration on unscaled time (so it runs while
 * the game is paused), applies it, and for Style.Once stops at the end it was played toward and
 * executes onFinished. */
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float _factor;
    private float _direction = 1f;

    public void PlayForward()
    {
        _direction = 1f;
        enabled = true;
    }

    public void PlayReverse()
    {
        _direction = -1f;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        _factor = _direction < 0f ? 1f : 0f;
        Apply(_factor);
    }

    void Update()
    {
        _factor += duration > 0f ? _direction * Time.unscaledDeltaTime / duration : _direction;
        if (style == Style.Loop)
        {
            _factor -= Mathf.Floor(_factor);
        }
        else if (style == Style.PingPong && (_factor > 1f || _factor < 0f))
        {
            _factor = Mathf.Clamp01(_factor > 1f ? 2f - _factor : -_factor);
            _direction = -_direction;
        }
        else if (style == Style.Once && (_factor >= 1f || _factor <= 0f))
        {
            _factor = Mathf.Clamp01(_factor);
            Apply(_factor);
            enabled = false;
            EventDelegate.Execute(onFinished);
            return;
        }
        Apply(_factor);
    }

    protected abstract void Apply(float factor);
}
