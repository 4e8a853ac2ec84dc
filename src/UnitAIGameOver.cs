/*
 * At battle end plays a looping pose: idle when the castle's RoomCoreDestory flag is false, win
 * when it is true.
 */
using UnityEngine;
/// <summary>
/// 游戏结束
/// </summary>
public class UnitAIGameOver : UnitAIBase
{
    public void Init()
    {
        InitAnimation();
    }

    public override void Active()
    {
        base.Active();

        //如果失败
        if (!ModelBattlefield.Instance.modelCastle.RoomCoreDestory)
        {
            PlayAnim(UnitAnimStates.idle, true);
        }
        //如果获胜
        else
        {
            PlayAnim(UnitAnimStates.win, true);
        }
    }
}
