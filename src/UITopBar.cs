/*
 * The bar over the level window: the diamonds owned (PlayerPrefs "50000"), the way to the settings
 * window and to the shop.
 * Children: "Diamond" (UILabel), "BtnSet", "BtnShop".
 */
using UnityEngine;

public class UITopBar : UIBaseWindow
{
    private UILabel _diamond;

    public override void InitWindowOnAwake()
    {
        windowID = WindowID.WindowID_TopBar;
        base.InitWindowOnAwake();
        InitWindowData();

        _diamond = GameUtility.FindDeepChild<UILabel>(gameObject, "Diamond");
        UIEventListener.Get(GameUtility.FindDeepChild(gameObject, "BtnSet").gameObject).onClick = (go) =>
        {
            UIManager.GetInstance().ShowWindow(WindowID.WindowID_Set);
        };
        UIEventListener.Get(GameUtility.FindDeepChild(gameObject, "BtnShop").gameObject).onClick = (go) =>
        {
            UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop);
        };
    }

    public override void InitWindowData()
    {
        base.InitWindowData();

        windowData.windowType = UIWindowType.Fixed;
        windowData.showMode = UIWindowShowMode.DoNothing;
        windowData.colliderMode = UIWindowColliderMode.None;
    }

    void Update()
    {
        _diamond.text = PlayerPrefs.GetInt(((int)ShopItemID.ShopItem_Diamond).ToString()).ToString();
    }
}
