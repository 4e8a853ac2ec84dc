/*
 * A missile's blast (MissileExplode: the point and the ModelMissile). The blast covers the grid cells
 * within the missile's radius of the point and inside its width x height box centred there; each block
 * on them is hit once. An attack missile deals its damage; a frozen missile deals none and freezes
 * each block instead, cutting its defense by ATK percent for param seconds (as a bullet's int param is
 * its percent and its float param its time). The missile is then spent.
 */
using System.Collections.Generic;
using Core.MVC;
using UnityEngine;

public class CtrMissileExplode : Controller
{
	public override void RegistEventHandle()
	{
		AddEventHandler(EventTypes.MissileExplode, MissileExplodeHandle);
	}

	private void MissileExplodeHandle(params object[] objs)
	{
		Vector3 pos = (Vector3)objs[0];
		ModelMissile missile = (ModelMissile)objs[1];

		List<ModelBlock> blocks = new List<ModelBlock>();
		for (int i = -missile.width / 2; i <= missile.width / 2; i++)
		{
			for (int j = -missile.height / 2; j <= missile.height / 2; j++)
			{
				if (i * i + j * j > missile.radius * missile.radius)
				{
					continue;
				}
				SingleGridInfo cell = ModelBattlefield.Instance.modelGrid.GetGridInfoByPos(pos + new Vector3(i, j, 0));
				if (cell == null)
				{
					continue;
				}
				foreach (GridItemInfo item in cell.ItemList)
				{
					ModelBlock block = item.ItemModel as ModelBlock;
					if (block != null && !blocks.Contains(block))
					{
						blocks.Add(block);
					}
				}
			}
		}

		foreach (ModelBlock block in blocks)
		{
			if (missile._type == ModelMissile.MissileType.MT_Frozen)
			{
				block.Frozen(missile.damage / 100f, missile._param);
			}
			else
			{
				block.GetAttack(missile.damage);
			}
		}

		ModelBattlefield.Instance.modelMilitary.MissileExplode();
	}
}
