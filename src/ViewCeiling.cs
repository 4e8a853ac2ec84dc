/*
 * Block view that registers itself on the grid as castle ground.
 */
using UnityEngine;

// 城墙，暂时不用
public class ViewCeiling : ViewBlock
{
	public override void Init(Core.MVC.Model model)
	{
		base.Init(model);
		
		RegistToGrid(GridItemType.CastleGround);
	}
	
}
