/* Stands in for NGUI's UIBasicSprite: a sprite widget's fill amount, kept within 0..1. */
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    [SerializeField]
    private float _fillAmount = 1f;

    public float fillAmount
    {
        get { return _fillAmount; }
        set { _fillAmount = Mathf.Clamp01(value); }
    }
}
