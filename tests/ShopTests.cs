/*
 * The shop: opened on an item by the attack table, diamond purchases, and money purchases
 * through the billing SDK, which answers unpaid unless a test installs an answer.
 */
using UnityEngine;
using Xunit;

public class ShopTests : TestBase
{
    /// <summary>
    /// Reads the text currently shown in the message box, through the battle helper.
    /// </summary>
    static string Message()
    {
        return BattleTests.Battle.Message();
    }

    static void Buy(UIShop shop)
    {
        // The buy button is searched for anywhere under the shop, not at a fixed path.
        Click(GameUtility.FindDeepChild(shop.gameObject, "BtnBuy").gameObject);
    }

    [Fact]
    public void TheAttackTableOpensTheShopOnAnUnownedMissileThatDiamondsBuy()
    {
        // Key "50000" holds the diamond count and starts at 20; each bought item is counted under
        // its own id.
        PlayerPrefs.SetInt("50000", 20);
        BattleTests.Battle.BuildField(2);
        BattleTests.Battle.Start(2);

        // Clicking the second missile, which the player does not own, opens the shop on item 30002
        // priced at 15.
        Click(BattleTests.Battle.Game().attackItemTable.missileList[1].gameObject);
        UIShop shop = (UIShop)Window(WindowID.WindowID_Shop);
        ShopItem item = shop.GetComponentInChildren<ShopItem>();
        Assert.True(shop.gameObject.activeSelf);
        Assert.Equal(30002, item.GetItemId());
        Assert.Equal("15", item.moneyText.text);
        Assert.Equal("冰冻弹：冻结范围内的建筑", GameUtility.FindDeepChild<UILabel>(shop.gameObject, "Explain").text);

        // The first purchase leaves 20 - 15 = 5 diamonds and gives one 30002; the second, with
        // only 5 diamonds left, changes neither count.
        Buy(shop);
        Assert.Equal(5, PlayerPrefs.GetInt("50000"));
        Assert.Equal(1, PlayerPrefs.GetInt("30002"));
        Assert.Equal("购买成功", Message());
        Buy(shop);
        Assert.Equal(5, PlayerPrefs.GetInt("50000"));
        Assert.Equal(1, PlayerPrefs.GetInt("30002"));
        Assert.Equal("钻石不足", Message());
    }

    [Fact]
    public void MoneyPurchasesGiveOnlyOnAPaidAnswer()
    {
        Boot();
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop);
        UIShop shop = (UIShop)Window(WindowID.WindowID_Shop);
        Transform tabs = GameUtility.FindDeepChild(shop.gameObject, "Tabs");
        Assert.Equal(4, tabs.childCount);
        // The test switches to the second tab and back to check that selecting the first tab again
        // shows its item, 50000.
        Click(tabs.GetChild(1).gameObject);
        Click(tabs.GetChild(0).gameObject);
        Assert.Equal(50000, shop.GetComponentInChildren<ShopItem>().GetItemId());

        // With no test answer installed, the billing SDK answers unpaid and no diamonds are given.
        Buy(shop);
        Assert.Equal("购买失败", Message());
        Assert.Equal(0, PlayerPrefs.GetInt("50000"));

        string paidCode = null;
        // The answer records the code it was asked to pay for and returns "1", which the shop
        // takes as paid; finally clears it so it cannot leak into other tests.
        CmBillingAndroid.Instance.testAnswer = code =>
        {
            paidCode = code;
            return "1";
        };
        try
        {
            Buy(shop);
        }
        finally
        {
            CmBillingAndroid.Instance.testAnswer = null;
        }
        Assert.Equal("1", paidCode);
        // One paid purchase of item 50000 adds 100 diamonds, and the first tab's count label shows
        // the same number.
        Assert.Equal(100, PlayerPrefs.GetInt("50000"));
        Assert.Equal("100", tabs.GetChild(0).GetComponent<ShopTab>().lblCount.text);
        Assert.Equal("购买成功", Message());
    }
}
