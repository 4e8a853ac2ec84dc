/*
 * Initialises a hailstone tower: after the building setup it initialises the core from the
 * ModelDefense and gives it hailstone search and attack AI.
 */
using UnityEngine;

public class ViewHailstoneTower : ViewDefense {

	public override void Init(Core.MVC.Model model) {
		base.Init(model);
		theCore.Init(((ModelDefense)model).theCore);
		DefenseAIHailstoneSearch search = theCore.gameObject.Get<DefenseAIHailstoneSearch>(false);
		DefenseAIHailstoneAttack attack = theCore.gameObject.Get<DefenseAIHailstoneAttack>(false);
		theCore.InitAI(search, attack);
	}
}
