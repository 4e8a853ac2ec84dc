/*
 * Initialises a tornado tower: it initialises the artillery core from the ModelDefense and gives
 * it only a tornado attack AI, found with GetComponent.
 */
using UnityEngine;

public class ViewTornadoTower : ViewBuilding {

	public ViewArtilleryDefense targetCore;

	public override void Init (Core.MVC.Model model) {
		base.Init(model);
		targetCore.Init(((ModelDefense)model).theCore);
		DefenseAITornadoAttack attack = targetCore.gameObject.GetComponent<DefenseAITornadoAttack>();
		targetCore.InitAI(attack);
	}
}
