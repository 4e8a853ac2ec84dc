/*
 * Lists level goal kinds decoded from target data; GT_Item_Cost_Limit aliases
 * GT_Military_Use_Limit, so both equal 6, and GT_Military_Life_Count is 7.
 */
using UnityEngine;

public enum GameTarget
{
    GT_Begin,
    GT_Destroy_Building_Count,
    GT_Destroy_Castle_Percent,
    GT_Item_Count_Limit,
    GT_Item_Use_Limit,
    GT_Military_Count_Limit,
    GT_Military_Use_Limit,
    GT_Item_Cost_Limit = GT_Military_Use_Limit,
    GT_Military_Life_Count,
    GT_End
}
