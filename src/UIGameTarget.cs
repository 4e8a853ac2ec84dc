/*
 * Sets up three target entries from the current castle map, so targetList needs at least three
 * elements. Each update method refreshes every entry for its own range of GameTarget values:
 * inventory use covers the item-limit range, castle changes cover the values before it, and unit
 * deaths cover only GT_Military_Life_Count.
 */
using UnityEngine;
using Core.MVC;

public class UIGameTarget : UIView {

    public UITargetItem[] targetList;

    public override void Init(Model model)
    {
        base.Init(model);

        targetList[0].init((_myModel as ModelInventory).CurCastleMap.target1);
        targetList[1].init((_myModel as ModelInventory).CurCastleMap.target2);
        targetList[2].init((_myModel as ModelInventory).CurCastleMap.target3);
        BindModel(InventoryEvents.UseInventory, UseInventoryHandle);
    }

    void Update()
    {
    }

    public void UseInventoryHandle(object[] objs)
    {
        for (int i = 0; i < targetList.Length; i++)
        {
            // Relies on the enum's order; the range from GT_Item_Count_Limit through
            // GT_Item_Cost_Limit is inclusive at both ends.
            for (GameTarget j = GameTarget.GT_Item_Count_Limit; j <= GameTarget.GT_Item_Cost_Limit; j++)
            {
                targetList[i].UpdateTargetParam(j , null);
            }
        }
    }

    public void UpdateCastleInfo()
    {
        for (int i = 0; i < targetList.Length; i++)
        {
            // Covers every value from GT_Destroy_Building_Count up to, but not including,
            // GT_Item_Count_Limit.
            for (GameTarget j = GameTarget.GT_Destroy_Building_Count; j < GameTarget.GT_Item_Count_Limit; j++)
            {
                targetList[i].UpdateTargetParam(j, null);
            }
        }
    }

    public void UpdateUnitLifeCount(string unitId)
    {
        for (int i = 0; i < targetList.Length; i++)
        {
            for (GameTarget j = GameTarget.GT_Military_Life_Count; j <= GameTarget.GT_Military_Life_Count; j++)
            {
                targetList[i].UpdateTargetParam(j , unitId);
            }
        }
    }

    public void GameStart()
    {
        for (int i = 0; i < targetList.Length; i++)
        {
            targetList[i].BeginTimer();
        }
    }

    /// <summary>
    /// Counts the finished targets, from 0 up to targetList.Length.
    /// </summary>
    public int GetTargetFinishCount()
    {
        int count = 0;
        for (int i = 0; i < targetList.Length; i++)
        {
            if(targetList[i].IsFinished())
                count++;
        }
        return count;
    }

}
