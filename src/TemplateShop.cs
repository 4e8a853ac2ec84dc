/*
 * One shop row: the item sold, its currency (MoneyType), the amount given and its price.
 */
public class TemplateShop
{
    public string id;
    public string itemId;
    public int type;
    public string count;
    public string price;
    public string icon;
    public string explain;
}
