/* Stands in for NGUI's UIButtonColor: base of UIButton. */
public class UIButtonColor : UIWidgetContainer
{
}
