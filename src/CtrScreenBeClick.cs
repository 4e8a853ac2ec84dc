/*
 * Turns screen taps into battlefield actions. A tap over UI is ignored. A tap on layer 14 while
 * the current attack ID is not a missile selects that tower for the range indicator. Any other tap
 * places a unit or missile at the scene position. Long presses reuse the click path, guide taps
 * place without any checks, and a mouse state of None clears the selection.
 */
using UnityEngine;
using Core.MVC;

public class CtrScreenBeClick : Controller
{

    public override void RegistEventHandle()
    {
        AddEventHandler(EventTypes.ClickMouse, ClickMouseHandle);
        AddEventHandler(EventTypes.LongPress, LongPresseHandle);
        AddEventHandler(EventTypes.GuideMouse, GuideMouseHandle);
        AddEventHandler(EventTypes.MouseStateChange, MouseStateChange);

    }
    void ClickMouseHandle(params object[] objs)
    {
        Vector3 pos = (Vector3)objs[0];

        int scrollID = ModelBattlefield.Instance.AttackID;

        //判断是否点到UI,如果是的话就直接返回
        if (ManagerBattlefield.Instance.IsMouseOverUI)
        {
            return;
        }
        
        //加上点击模块的判定
        Ray _ray = Camera.main.ScreenPointToRay(pos);
        RaycastHit _raycasthit;
        //如果是导弹的话就不用判断了
        if (!ConstantFun.IsMissile(scrollID) && Physics.Raycast(_ray, out _raycasthit, 100, 1 << 14))
        {
            // The collider hit is expected on a child of the tower, so the ViewBlock is read from
            // the hit transform's parent.
            ViewBlock tower = _raycasthit.transform.parent.gameObject.GetComponent<ViewBlock>();
            IndicatorManager.SelectTower(tower);
        }
        else
        {
            // Tower selection is allowed at any time, but placement only while the game is running
            // and not over.
            Vector3 scenepos = pos.ToScenePos();
            //如果游戏已经结束就直接返回
            if (ManagerBattlefield.Instance.IsGameOver || ManagerBattlefield.Instance.GetState != GameState.GS_Game_Play)
            {
                return;
            }

            if (ConstantFun.IsMilitary(scrollID))
            {
                // Military units check the grid around the point with radius 2 and missiles with
                // radius 0. An occupied result blocks placement, and for missiles it also shows an
                // out-of-range message.
                if (ModelBattlefield.Instance.modelGrid.IsNonemptyGridAround(scenepos, 2))
                {
                    return;
                }
            }
            else if (ConstantFun.IsMissile(scrollID))
            {
                if (ModelBattlefield.Instance.modelGrid.IsNonemptyGridAround(scenepos, 0))
                {
                    UIManager.GetInstance().ShowErrorMessage("超出投射范围");
                    return;
                }

                // Ownership is stored in PlayerPrefs under the attack ID's string, and a missing
                // key reads as 0. A 0 opens the shop preset to buy that item.
                if (PlayerPrefs.GetInt(scrollID.ToString()) == 0)
                {
                    UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, null);
                    UIShop shop = 
                        (UIShop)UIManager.GetInstance().GetGameWindow(WindowID.WindowID_Shop);
                    shop.SetBuyItemId(scrollID);
                }
            }



            ModelBattlefield.Instance.modelMilitary.CreateMilitary(scrollID, scenepos);
        }
    }

    void GuideMouseHandle(params object[] objs)
    {
        Vector3 pos = (Vector3)objs[0];
        Vector3 scenepos = pos.ToScenePos();

        int scrollID = ModelBattlefield.Instance.AttackID;
        ModelBattlefield.Instance.modelMilitary.CreateMilitary(scrollID, scenepos);

    }


    void LongPresseHandle(params object[] objs)
    {
        // A long press is handled exactly like a click at the same position.
        ClickMouseHandle(objs);
    }
    void MouseStateChange(params object[] objs)
    {
        // The state arrives boxed as an int, so it is unboxed to int before the cast to the enum.
        MouseState state = (MouseState)((int)objs[0]);
        if (state == MouseState.None)
              IndicatorManager.ClearSelectedTower();
    }

}
