/*
 * Initialises the tower and then its core from the model's core data. After that it hands the core
 * the archer search and attack components from the core's object.
 */
using UnityEngine;
using Core.Asset;

using Core.MVC;

public class ViewArcherTower : ViewDefense {
	public override void Init (Model model)
	{
		base.Init (model);

		theCore.Init ((model as ModelDefense).theCore);

		var archerAISearch = theCore.gameObject.Get<DefenseAIArcherSearch>(false);
		var archerAIAttack = theCore.gameObject.Get<DefenseAIArcherAttack>(false);

		theCore.InitAI(archerAISearch, archerAIAttack);
	}
}
