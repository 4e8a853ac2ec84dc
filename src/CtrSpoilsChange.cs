/*
 * Records plundered gold and water from the SpoilsChange event. It plays the coin or crystal sound
 * only for a nonzero amount, then adds both amounts to the battle record, zero included.
 */
using Core.MVC;
using UnityEngine;

/// <summary>
/// 战利品数值改变
/// </summary>
public class CtrSpoilsChange :Controller
{
    public override void RegistEventHandle()
    {
        AddEventHandler(EventTypes.SpoilsChange, SpoilsChangeHandler);
    }

    private void SpoilsChangeHandler(object[] objs)
    {
        int gold = (int)objs[0];
        int water = (int)objs[1];

        if (gold != 0)
        {
            ManagerAudio.PlayAudio("steal_coins_01");
        }
        if (water != 0)
        {
            ManagerAudio.PlayAudio("steal_crystal_01");

        }
        

        ModelBattlefield.Instance.modelRecord.RobGold(gold);
        ModelBattlefield.Instance.modelRecord.RobWater(water);
    }
}
