/*
 * Forwards effects on a unit to the battlefield's military model: damage, knockback by a distance
 * in a direction, a timed attack-speed reduction by a percentage, and a timed movement stop. Each
 * handler unboxes positional event arguments, so senders must box exactly the expected types, or
 * the cast throws. Damage is an int, distance a float, direction an int, slow duration an int with
 * a float percentage, and stop duration a float.
 */
using Core.MVC;
using UnityEngine;

/// <summary>
/// 当角色受到攻击时
/// </summary>
public class CtrUnitBeAttacked : Controller
{
    public override void RegistEventHandle()
    {
        AddEventHandler(EventTypes.UnitBeAttacked, UnitBeAttackedHandle);
        AddEventHandler(EventTypes.UnitBeRepel, UnitBeRepelHandle);
        AddEventHandler(EventTypes.UnitSubAttackSpeed, UnitSubAttackSpeedHandle);
        AddEventHandler(EventTypes.UnitStopMove, UnitStopMoveHandle);
    }
    /// <summary>
    /// 单位攻击动作
    /// </summary>
    /// <param name="objs"></param>
    private void UnitBeAttackedHandle(object[] objs)
    {
        ModelUnit unit = objs[0] as ModelUnit;
        // The "as" cast gives null for a non-ModelUnit argument, and that null is passed on to
        // UnitGetAttack unchanged.
        int attackDamage = (int)objs[1];

        ModelBattlefield.Instance.modelMilitary.UnitGetAttack(unit, attackDamage);
    }
    /// <summary>
    /// 单位击退动作
    /// </summary>
    /// <param name="objs"></param>
    private void UnitBeRepelHandle(object[] objs)
    {
        ModelUnit tar = objs[0] as ModelUnit;
        float dis = (float)objs[1];
        // The meaning of the integer direction is left to UnitRepel.
        int direction = (int)objs[2];

        ModelBattlefield.Instance.modelMilitary.UnitRepel(tar, dis, direction);
    }
    /// <summary>
    /// 剥夺攻击速度
    /// </summary>
    /// <param name="objs"></param>
    private void UnitSubAttackSpeedHandle(object[] objs)
    {
        ModelUnit unit = objs[0] as ModelUnit;
        // This duration is boxed as an int, while the stop-move duration is a float.
        int time = (int)objs[1];
        float changedPercent = (float)objs[2];
        ModelBattlefield.Instance.modelMilitary.SubAttackSpeed(unit, time,changedPercent);
    }
    /// <summary>
    /// 暂停角色移动
    /// </summary>
    /// <param name="objs"></param>
    private void UnitStopMoveHandle(object[] objs)
    {
        ModelUnit unit = objs[0] as ModelUnit;
        float time = (float)objs[1];
        ModelBattlefield.Instance.modelMilitary.StopMove(unit, time);
    }
}
