/*
 * Initialises a timbo tower: it initialises the artillery core from the ModelDefense and gives it
 * only a timbo attack AI.
 */
using UnityEngine;

public class ViewTimboTower : ViewBuilding {

	public ViewArtilleryDefense targetCore;

	public override void Init(Core.MVC.Model model) {
		base.Init(model);
		targetCore.Init(((ModelDefense)model).theCore);
		DefenseAITimboAttack attack = targetCore.gameObject.Get<DefenseAITimboAttack>(false);
		targetCore.InitAI(attack);
	}

}
