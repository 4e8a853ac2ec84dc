/*
 * Displays one purchasable shop entry and keeps its id and currency type. Price and count are read
 * back by parsing the label text, so they are only as valid as the strings passed to Init.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    public UILabel lblCount;
    public UISprite texIcon;
    public UISprite moneyIcon;
    public UILabel moneyText;
    public GameObject selectForm;

    private MoneyType moneyType;
    private int itemId;

    public void Init(string icon, MoneyType type, string money, string count, int id)
    {
        // MT_Rmb gets "icon_26"; every other currency type gets "icon_13".
        if (type == MoneyType.MT_Rmb)
        {
            moneyIcon.spriteName = "icon_26";
        }
        else
        {
            moneyIcon.spriteName = "icon_13";
        }

        moneyText.text = money;
        lblCount.text = count;
        texIcon.spriteName = icon;
        moneyType = type;
        itemId = id;
        // Every item starts unselected after Init.
        selectForm.SetActive(false);
    }

    public MoneyType GetMoneyType()
    {
        return moneyType;
    }

    public int GetMoney()
    {
        // int.Parse throws FormatException if the text is not a plain integer, for example
        // "1,000".
        return int.Parse(moneyText.text);
    }

    public int GetItemId()
    {
        return itemId;
    }

    public int GetItemCount()
    {
        return int.Parse(lblCount.text);
    }

    public void Selected(bool select)
    {
        selectForm.SetActive(select);
    }
}
