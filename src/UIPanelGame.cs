/*
 * Drives the battle HUD by wiring the attack item table, item select bar, goal display and
 * countdown to the battlefield's inventory model. Show calls Init, which passes the shared
 * inventory model to all three widgets and links the table to the select bar so removals cancel
 * selections there. OnStartGame then switches the battle to play state, hides the select bar and
 * starts the countdown only when the current map's template has a positive countdown.
 * CastleDestory and UnitDie forward game events to the goal display.
 */
using UnityEngine;
using Core.CSV;
using Core.MVC;

public class UIPanelGame : UIPanelBase
{
    public AttackItemTable attackItemTable; //攻击道具表
    public AttackItemSelect attackItemSelect;   //攻击道具栏
    public UIGameTarget gameTarget;     //游戏目标
    public Countdown countdown;

	public override void Show()
	{
		base.Show();
		Init();
	}

	public override void Hide()
	{
        base.Hide();
        attackItemSelect.Hide();
    }

    //初始化
    public void Init()
    {
        attackItemTable.Init(ModelBattlefield.Instance.modelInventory);
        attackItemTable.SetRemoveItemFun(RemoveAttackItem);
        attackItemSelect.Init(ModelBattlefield.Instance.modelInventory);
        gameTarget.Init(ModelBattlefield.Instance.modelInventory);
        attackItemSelect.ItemTable = attackItemTable;
        countdown.gameObject.SetActive(false);
    }

    //删除投射物列表中指定的攻击道具
    public void RemoveAttackItem(int id)
    {
        attackItemSelect.CancenlSelect(id);
    }

    //开始游戏
    public void OnStartGame()
    {
        ManagerBattlefield.Instance.NextState = GameState.GS_Game_Play;
        attackItemSelect.Hide();
        attackItemTable.GameStart();
        TemplateCastleMap castleMapTemplate = CSVManager.GetInstance().GetData<TemplateCastleMap>(ModelBattlefield.Instance.CurMapID);
        // The countdown stays hidden when the map value is zero or negative.
        countdown.gameObject.SetActive(castleMapTemplate.countdown > 0);
        if (castleMapTemplate.countdown > 0)
        {
            countdown.StartCount(castleMapTemplate.countdown);
        }
        gameTarget.GameStart();
    }

    //城堡摧毁
    public void CastleDestory()
    {
        gameTarget.UpdateCastleInfo();
    }

    //单位死亡
    public void UnitDie(string unitId)
    {
        gameTarget.UpdateUnitLifeCount(unitId);
    }
}
