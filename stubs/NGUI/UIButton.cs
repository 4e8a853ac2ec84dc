/* Stands in for NGUI's UIButton: a click executes its onClick list (wired in a prefab); setting
 * normalSprite shows that sprite on the button's UISprite. */
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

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

    void OnClick()
    {
        EventDelegate.Execute(onClick);
    }
}
