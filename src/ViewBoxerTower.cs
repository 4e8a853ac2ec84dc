/*
 * Initialises a boxer tower: after the building setup it initialises the core from the
 * ModelDefense and gives it boxer search and attack AI.
 */
using UnityEngine;

public class ViewBoxerTower : ViewDefense {

	public override void Init(Core.MVC.Model model) {
		base.Init(model);
		theCore.Init(((ModelDefense)model).theCore);
		DefenseAIBoxerSearch search = theCore.gameObject.Get<DefenseAIBoxerSearch>(false);
		DefenseAIBoxerAttack attack = theCore.gameObject.Get<DefenseAIBoxerAttack>(false);
		theCore.InitAI(search, attack);
	}
}
