/*
 * Routes combat events to their targets. Block damage goes to the block, unit-on-unit damage goes
 * to the target unit and refreshes the game window's HP bar, and a unit death updates the life
 * count on the game window's target panel. Each handler unpacks positional arguments from the
 * event array. The boss attack event is registered, but its handler does nothing.
 */
using UnityEngine;
using Core.MVC;

/// <summary>
/// 当角色攻击时的控制
/// </summary>
public class CtrUnitAttack : Controller
{
    public override void RegistEventHandle()
    {
        AddEventHandler(EventTypes.UnitAttack, UnitAttackHandle);
        AddEventHandler(EventTypes.MilitaryDie, UnitDieHandle);
        AddEventHandler(EventTypes.UnitAttackUnit, UnitAttackUnit);
        AddEventHandler(EventTypes.AttackBoss, AttackBossHandle);
    }


    private void UnitAttackHandle(object[] objs)
    {
        ModelBlock block =objs[0] as ModelBlock;

        // A first argument that is not a ModelBlock is ignored before the damage is unboxed.
        if (null == block)
            return;
        
        int demage = (int)objs[1];
        block.GetAttack(demage);

    }

    /// <summary>
    /// 英雄死亡
    /// </summary>
    /// <param name="objs"></param>
    private void UnitDieHandle(object[] objs)
    {
        UIGame game = (UIGame)UIManager.GetInstance().GetGameWindow(WindowID.WindowID_Game);

        // When the game window lookup returns null, the life count is left unchanged.
        if (null == game) return;

        game.GameTarget.UpdateUnitLifeCount((string)objs[0]);
    }
    /// <summary>
    /// 角色相互攻击
    /// </summary>
    /// <param name="objs"></param>
    private void UnitAttackUnit(object[] objs)
    {
        ModelUnit target = objs[0] as ModelUnit ;
        if (null == target) return;

        int demage = (int)objs[1];

        target.GetAttack(demage);

        // 刷新受伤角色血条
        UIGame game = (UIGame)UIManager.GetInstance().GetGameWindow(WindowID.WindowID_Game);
        // The bar shows the target's life after GetAttack has applied the damage.
        game.UpdateHPBar(target._life, target._maxLife);
    }

    /// <summary>
    /// 攻击boss
    /// </summary>
    /// <param name="objs"></param>
    private void AttackBossHandle(object[] objs)
    {
    }

}
