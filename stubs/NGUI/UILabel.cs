/* Stands in for NGUI's UILabel: a widget holding its text and font size. */
public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize = 16;
}
