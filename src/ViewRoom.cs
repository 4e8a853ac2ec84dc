/*
 * Sets up a plain room from a ModelRoom: it initialises the core, ceiling and two walls from the
 * model's parts, hands the core CoreDestoryAction and copies the model's building type onto the
 * view.
 */
using UnityEngine;

public class ViewRoom : ViewBuilding {

	public ViewCoreRoom theCore;
	public ViewCeiling theCeiling;
	public ViewWall wallLeft;
	public ViewWall wallRight;


	public override void Init(Core.MVC.Model model) {
		base.Init(model);
		theCore.Init(((ModelRoom)model).theCore);
		theCore.SetDestoryAction(
			CoreDestoryAction
		);
		theCeiling.Init(((ModelRoom)model).theCeiling);
		wallLeft.Init(((ModelRoom)model).leftWall);
		wallRight.Init(((ModelRoom)model).rightWall);

		BuildType = ((ModelRoom)model).BuildType;
	}

	/// <summary>
	/// A wall falls only when the grid has a cell at its support point and that cell is empty; a
	/// missing cell leaves the wall standing.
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
