/*
 * Deals area damage around an impact point. It collects the grid cells in a block three wide and
 * two high around the position, gathers every item in those cells once, and deals the same damage
 * to each item as a ModelBlock.
 */
using System.Collections.Generic;
using Core.MVC;

public class CtrUnitPunchAttack : Controller
{
    public override void RegistEventHandle()
    {
        AddEventHandler(EventTypes.UnitPunchAttack, UnitPunchAttackHandle);
    }

    void UnitPunchAttackHandle(params object[] objs)
    {
        UnityEngine.Vector3 destory_pos = (UnityEngine.Vector3)objs[0];
        int demage = (int)objs[1];

        List<SingleGridInfo> mGridList = new List<SingleGridInfo>();
        // i runs from -1 to 1 and j from 0 to 1, giving six offsets. For an impact at (5,5), the
        // cells sampled have x from 4 to 6 at y 5 and 6. Positions with no grid cell return null
        // and are skipped.
        for (int i = -1;i < 2; i++)
        {
            for (int j = 0; j < 2; ++j)
            {
                UnityEngine.Vector3 pos = destory_pos;
                pos.x += i;
                pos.y += j;
                SingleGridInfo singleInfo = ModelBattlefield.Instance.modelGrid.GetGridInfoByPos(pos);
                if (null != singleInfo)
                    mGridList.Add(singleInfo);
            }
        }

        if (mGridList.Count != 0)
        {
            // An item spanning several cells appears in several lists. Keying by item keeps it
            // once, so it is damaged once rather than once per cell.
            Dictionary<GridItemInfo, int> blockDemages = new Dictionary<GridItemInfo, int>();
            mGridList.ApplyAllItem(item=>
            {

                item.ItemList.ApplyAllItem(gridInfo =>
                {
                    if (!blockDemages.ContainsKey(gridInfo))
                    {
                        blockDemages.Add(gridInfo, demage);
                    }
                });
               
            });

            blockDemages.ApplyAllItem(item =>
            {
                (item.Key.ItemModel as ModelBlock).GetAttack(item.Value);
            });
        }
    }
}
