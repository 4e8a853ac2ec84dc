/*
 * Registers the wall on the battlefield grid as a castle-wall cell when it is initialised.
 */
using UnityEngine;
using Core.MVC;

public class ViewWall :ViewBlock
{
	public Transform supportPoint;

	public override void Init (Model model)
	{
		base.Init (model);
		RegistToGrid(GridItemType.CastleWall);
	}
}
