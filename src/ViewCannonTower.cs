/*
 * Sets up a cannon tower from a ModelDefense: it initialises the core, ceiling and two walls from
 * the model, hands the core CoreDestoryAction and gives it cannon search and attack AI.
 */
using UnityEngine;
using Core.Asset;

public class ViewCannonTower : ViewDefense {

	public ViewCeiling theCeiling;
	public ViewWall wallLeft;
	public ViewWall wallRight;

	public override void Init(Core.MVC.Model model) {
		base.Init(model);
		theCore.Init(((ModelDefense)model).theCore);
		theCore.SetDestoryAction(
			CoreDestoryAction
		);
		theCeiling.Init(((ModelDefense)model).theCeiling);
		wallLeft.Init(((ModelDefense)model).leftWall);
		wallRight.Init(((ModelDefense)model).rightWall);
		DefenseAICannonSearch search = theCore.gameObject.Get<DefenseAICannonSearch>(false);
		DefenseAICannonAttack attack = theCore.gameObject.Get<DefenseAICannonAttack>(false);
		theCore.InitAI(search, attack);
	}

	/// <summary>
	/// Collapses each side wall whose support point lies on a grid cell that the grid reports as
	/// empty. A point with no grid cell gives null and leaves that wall standing.
	/// </summary>
	public void CoreDestoryAction() {
		SingleGridInfo lgrid = ModelBattlefield.Instance.modelGrid.GetGridInfoByPos(wallLeft.supportPoint.position);
		if (lgrid != null && lgrid.IsEmpty()) {
			((ModelBlock)wallLeft.MyModel).Collapse();
		}
		SingleGridInfo rgrid = ModelBattlefield.Instance.modelGrid.GetGridInfoByPos(wallRight.supportPoint.position);
		if (rgrid != null && rgrid.IsEmpty()) {
			((ModelBlock)wallRight.MyModel).Collapse();
		}
	}
}
