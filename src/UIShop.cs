/*
 * The shop: a tab per TemplateShop row and the chosen row's offer. Diamonds (PlayerPrefs "50000")
 * pay at once; money goes to the billing SDK with the row id as pay code, and BuyResult gives the
 * item only on the paid answer "1". A purchase adds the row's count under its item id.
 * Children: "Tabs/Tab" (ShopTab, copied for each further row), "Item" (ShopItem), "Explain"
 * (UILabel), "BtnBuy", "BtnClose".
 */
using System.Collections.Generic;
using UnityEngine;
using Core.CSV;

/// <summary>
/// On first show it builds one tab per shop table row, and each show refreshes the counts and
/// selects a tab, which loads that row's offer into the item view. _tabs and _rows share indexes,
/// and _selected indexes both, so Buy acts on the row of the last Select. A money purchase waits in
/// _paying until BuyResult answers.
/// </summary>
public class UIShop : UIBaseWindow
{
    private GameObject _tabTemplate;
    private ShopItem _item;
    private UILabel _explain;
    private List<ShopTab> _tabs;
    private List<TemplateShop> _rows;
    private int _selected;
    /// <summary>
    /// Holds the row of a money purchase between Buy and BuyResult; it is null when nothing is
    /// pending.
    /// </summary>
    private TemplateShop _paying;

    public override void InitWindowOnAwake()
    {
        windowID = WindowID.WindowID_Shop;
        base.InitWindowOnAwake();
        InitWindowData();

        _tabTemplate = GameUtility.FindDeepChild(gameObject, "Tabs/Tab").gameObject;
        _item = GameUtility.FindDeepChild<ShopItem>(gameObject, "Item");
        _explain = GameUtility.FindDeepChild<UILabel>(gameObject, "Explain");
        UIEventListener.Get(GameUtility.FindDeepChild(gameObject, "BtnBuy").gameObject).onClick = (go) =>
        {
            Buy();
        };
        UIEventListener.Get(GameUtility.FindDeepChild(gameObject, "BtnClose").gameObject).onClick = (go) =>
        {
            UIManager.GetInstance().HideWindow(WindowID.WindowID_Shop);
        };
    }

    public override void InitWindowData()
    {
        base.InitWindowData();

        windowData.windowType = UIWindowType.PopUp;
        windowData.showMode = UIWindowShowMode.DoNothing;
        windowData.colliderMode = UIWindowColliderMode.WithBg;
    }

    public override void ShowWindow()
    {
        base.ShowWindow();
        // The tabs are built once and kept; later shows only refresh counts.
        if (_tabs == null)
        {
            InitTabs();
        }
        foreach (ShopTab tab in _tabs)
        {
            tab.UpdateCount();
        }
        Select(0);
    }

    public void SetBuyItemId(int id)
    {
        // Needs ShowWindow to have run, since _tabs is null until then; an id with no tab leaves
        // the selection unchanged.
        int index = _tabs.FindIndex(t => t.GetItemId == id);
        if (index >= 0)
        {
            Select(index);
        }
    }

    public void BuyResult(string result)
    {
        if ("1" == result && _paying != null)
        {
            AddItem(_paying);
        }
        else
        {
            UIManager.GetInstance().ShowErrorMessage("购买失败");
        }
        // Cleared on every answer, so a repeated paid answer for one order shows failure instead
        // of granting twice.
        _paying = null;
    }

    private void InitTabs()
    {
        _tabs = new List<ShopTab>();
        _rows = new List<TemplateShop>();
        foreach (TemplateShop row in CSVManager.GetInstance().GetCsv<TemplateShop>().Values)
        {
            // The first row reuses the template object itself and each later row gets a copy under
            // the same parent, so N rows give N tabs.
            GameObject go = _tabs.Count == 0 ? _tabTemplate : NGUITools.AddChild(_tabTemplate.transform.parent.gameObject, _tabTemplate);
            ShopTab tab = go.GetComponent<ShopTab>();
            tab.Init(row, false);
            // Copied to a local so each click selects its own tab; the third row captures 2.
            int index = _tabs.Count;
            UIEventListener.Get(go).onClick = (obj) =>
            {
                Select(index);
            };
            _tabs.Add(tab);
            _rows.Add(row);
        }
    }

    private void Select(int index)
    {
        _selected = index;
        for (int i = 0; i < _tabs.Count; i++)
        {
            _tabs[i].Selected(i == index);
        }
        ShopTab tab = _tabs[index];
        _item.Init(tab.GetIcon, tab.GetMoneyType(), _rows[index].price, tab.GetCount, tab.GetItemId);
        _explain.text = tab.GetExplain;
    }

    private void Buy()
    {
        if (_item.GetMoneyType() == MoneyType.MT_Diamond)
        {
            string key = ((int)ShopItemID.ShopItem_Diamond).ToString();
            int diamond = PlayerPrefs.GetInt(key);
            // A missing key reads as 0. With 30 owned and a price of 50, the message shows and
            // nothing is spent.
            if (diamond < _item.GetMoney())
            {
                UIManager.GetInstance().ShowErrorMessage("钻石不足");
                return;
            }
            PlayerPrefs.SetInt(key, diamond - _item.GetMoney());
            AddItem(_rows[_selected]);
        }
        else
        {
            _paying = _rows[_selected];
            // The grant waits for BuyResult; a second money Buy before the answer overwrites
            // _paying, so the answer grants the later row.
            ManagerMain.Billing(_paying.id);
        }
    }

    private void AddItem(TemplateShop row)
    {
        // The count text is parsed at grant time and an item never bought starts at 0, so 0 plus
        // "5" saves 5; a non-integer count throws FormatException before anything is saved.
        PlayerPrefs.SetInt(row.itemId, PlayerPrefs.GetInt(row.itemId) + int.Parse(row.count));
        foreach (ShopTab tab in _tabs)
        {
            tab.UpdateCount();
        }
        UIManager.GetInstance().ShowErrorMessage("购买成功");
    }
}
