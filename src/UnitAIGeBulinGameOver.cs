/*
 * At battle end plays a looping win clip only when RoomCoreDestory is false, and otherwise leaves
 * the current animation.
 */
using UnityEngine;
/// <summary>
/// 哥布林  游戏结束  战败动作  ai
/// </summary>
public class UnitAIGeBulinGameOver : UnitAIBase
{
    public void Init()
    {
        InitAnimation();
    }

    public override void Active()
    {
        base.Active();
        //胜利才做动作
        if (!ModelBattlefield.Instance.modelCastle.RoomCoreDestory)
        {
            PlayAnim(UnitAnimStates.win, true);
        }
    }
}
