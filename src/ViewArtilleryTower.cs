/*
 * Initialises the building, then the artillery core from the model's core data. It then passes the
 * core the artillery attack found on the core's object, which is null if that component is absent.
 */
using UnityEngine;
using Core.Asset;

using Core.MVC;

public class ViewArtilleryTower : ViewBuilding
{
	public ViewArtilleryDefense targetCore;

	public override void Init (Model model)
	{
		base.Init (model);

		targetCore.Init ((model as ModelDefense).theCore);

		var arcillaryAIAttack = targetCore.gameObject.GetComponent<DefenseAIArtilleryAttack>();

		targetCore.InitAI(arcillaryAIAttack);
	}

	
}
