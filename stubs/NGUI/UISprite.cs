/* Stands in for NGUI's UISprite: a widget showing the atlas sprite named spriteName. */
public class UISprite : UIBasicSprite
{
    public string spriteName;
}
