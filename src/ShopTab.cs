/*
 * Shows one shop tab. The owned quantity comes from PlayerPrefs keyed by the item id string, while
 * the template's count, currency type and explain text are stored for callers to read.
 */
using UnityEngine;

public class ShopTab : MonoBehaviour
{
    public UILabel lblCount;
    public UISprite texIcon;
    public GameObject selectedFrame;

    private int itemId;
    private string count;
    private MoneyType moneyType;
    private string explain;

    public void Init(TemplateShop shop, bool isSelect)
    {
        itemId = int.Parse(shop.itemId);
        // A missing key reads as 0, so an item never bought shows 0.
        lblCount.text = PlayerPrefs.GetInt(shop.itemId).ToString();
        selectedFrame.SetActive(isSelect);
        texIcon.spriteName = shop.icon;

        // count is the template's string, not the owned quantity shown in lblCount.
        count = shop.count;
        moneyType = (MoneyType)shop.type;
        explain = shop.explain;
    }

    /// <summary>
    /// Rereads the owned quantity under the same key after a purchase changes it.
    /// </summary>
    public void UpdateCount()
    {
        lblCount.text = PlayerPrefs.GetInt(itemId.ToString()).ToString();
    }

    public void Selected(bool isSelect)
    {
        selectedFrame.SetActive(isSelect);
    }

    public int GetItemId
    {
        get { return itemId; }
    }

    public string GetCount
    {
        get { return count; }
    }

    /// <summary>
    /// Returns the sprite set by Init from shop.icon.
    /// </summary>
    public string GetIcon
    {
        get { return texIcon.spriteName; }
    }

    public MoneyType GetMoneyType()
    {
        return moneyType;
    }

    public string GetExplain
    {
        get { return explain; }
    }
}
