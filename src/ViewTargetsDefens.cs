/*
 * Runs a defence block's targeting loop on the grid. The search runs first, and SearchFinish
 * passes its target list and side to the attack. When the attack finishes, it switches the search
 * back on.
 */
using UnityEngine;
using Core.MVC;

public class ViewTargetsDefens : ViewBlock {
	public override void Init (Model model)
	{
		base.Init (model);
		RegistToGrid(GridItemType.Defense);
	}

	public void InitAI(DefenseAITargetsSearch aiSearch , DefenseAITargetsAttack aiAttack) {
		_aiSearch = aiSearch;
		_aiAttack = aiAttack;
		// _myModel must be a ModelCoreDefense; otherwise mcra is null and the field reads below
		// throw.
		var mcra = _myModel as ModelCoreDefense;

		((DefenseAITargetsSearch)_aiSearch).Init(firePos, mcra.searchRadius, mcra.attackInterval, (int)Layers.Military);
		((DefenseAITargetsAttack)_aiAttack).Init(firePos, mcra.modelBullet, mcra.searchRadius, mcra.attackInterval, mcra.attackHeight);

		_aiSearch.AddFinishAction(SearchFinish);
		_aiAttack.AddFinishAction(_aiSearch.Active);

		_aiSearch.Active();

	}

	private void SearchFinish() {

		((DefenseAITargetsAttack)_aiAttack).Active(((DefenseAITargetsSearch)_aiSearch).targets, ((DefenseAITargetsSearch)_aiSearch).leftOrRight);
	}

}
