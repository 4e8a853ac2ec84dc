/*
 * Defense view that registers as a grid defense and runs a single attack AI, active as soon as
 * InitAI configures it from the model.
 */
using UnityEngine;


// 炮台 防御设施（炮台）
public class ViewArtilleryDefense : ViewBlock
{

	public override void Init(Core.MVC.Model model)
	{
		base.Init(model);

		RegistToGrid(GridItemType.Defense);
	}

	public void InitAI(DefenseAITargetsAttack aiAttack)
	{

		// With no search AI set, ViewBlock.Update reactivates this attack AI after a freeze.
		_aiAttack = aiAttack;

		ModelCoreDefense curModel = _myModel as ModelCoreDefense;
		aiAttack.Init(firePos, curModel.modelBullet, curModel.searchRadius, curModel.attackInterval, curModel.attackHeight);

		_aiAttack.Active();
	}
}
