/* Stands in for NGUI's UIProgressBar: a value kept within 0..1 and the widget that shows it. */
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    public UIWidget foregroundWidget;

    [SerializeField]
    private float _value = 1f;

    public float value
    {
        get { return _value; }
        set { _value = Mathf.Clamp01(value); }
    }
}
