/* Stands in for NGUI's UIButton: setting normalSprite shows that sprite on the button's UISprite. */
using UnityEngine;

public class UIButton : UIButtonColor
{
    [SerializeField]
    private string _normalSprite;

    public string normalSprite
    {
        get { return _normalSprite; }
        set
        {
            _normalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = value;
            }
        }
    }
}
