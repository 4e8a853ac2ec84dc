/*
 * Sets up a bomb room from a ModelDefense; any other model type fails the casts. After the
 * building setup it initialises the core, ceiling and two walls from the model's parts. It then
 * gives the core its bomb search and attack AI and passes it the model's SupportPointsRuined.
 */
using UnityEngine;

public class ViewBombRoom : ViewBombDefense {

	public ViewCeiling theCeiling;
	public ViewWall wallLeft;
	public ViewWall wallRight;

	public override void Init(Core.MVC.Model model) {
		base.Init(model);
		theCore.Init(((ModelDefense)model).theCore);
		theCeiling.Init(((ModelDefense)model).theCeiling);
		wallLeft.Init(((ModelDefense)model).leftWall);
		wallRight.Init(((ModelDefense)model).rightWall);
		DefenseAIBombSearch search = theCore.gameObject.Get<DefenseAIBombSearch>(false);
		DefenseAIBombAttack attack = theCore.gameObject.Get<DefenseAIBombAttack>(false);
		theCore.InitAI(search, attack);

		theCore.SetBombAction(
			((ModelDefense)MyModel).SupportPointsRuined
		);
	}
}
