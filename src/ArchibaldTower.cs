/*
 * Initialises the tower, then its core from the model's core data, and only then hands the core
 * the Archibald search and attack components.
 */
using UnityEngine;
using Core.Asset;

using Core.MVC;

public class ArchibaldTower : ViewDefense
{
	public override void Init (Model model)
	{
		base.Init (model);

		theCore.Init((model as ModelDefense).theCore);

		var archibaldAISearch = theCore.gameObject.Get<DefenseAIArchibaldSearch>(false);
		var archibaldAIAttack = theCore.gameObject.Get<DefenseAIArchibaldAttack>(false);

		theCore.InitAI(archibaldAISearch, archibaldAIAttack);
	}
}
