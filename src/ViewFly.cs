/*
 * Drives a flying unit that has no gravity and no fall stage. It loops between a target search and
 * a fly attack, restarting the search after each attack or repel.
 */
using Core.MVC;
using UnityEngine;
public class ViewFly : ViewUnit
{
	private UnitAISearchTarget _searchTarget;
	public override void Init(Model model)
	{
		base.Init(model);
		// Gravity is disabled and the field cleared, so the base class's checks on _aiGravity skip
		// it on death, game over and freeze recovery.
		_aiGravity.Disabled();
		_aiGravity = null;
		_searchTarget = gameObject.Get<UnitAISearchTarget>();
		_aiAttack = gameObject.Get<UnitAIFlyAttack>();
		ModelUnit modelUnit = model as ModelUnit;
		_searchTarget.Init(attackPos, modelUnit.attackRange, modelUnit.moveSpeed, 509952);
		((UnitAIFlyAttack)_aiAttack).Init(attackPos, modelUnit.modelBullet, modelUnit.attackInterval, modelUnit.attackRange, "fly_attack_01");
		_aiDie.SetDieAuido("fly_death");
		_searchTarget.AddFinishAction(SearchFinish);
		_aiAttack.AddFinishAction(AttackFinish);
		_searchTarget.Active();
	}
	/// <summary>
	/// Reads the search's target transform, so the search must finish with a target set.
	/// </summary>
	public void SearchFinish(int state)
	{
		((UnitAIFlyAttack)_aiAttack).Active(_searchTarget.target, _searchTarget.target.transform.position);
	}
	public void AttackFinish(int state)
	{
		_searchTarget.Active();
	}
	public override void GameOver()
	{
		base.GameOver();
		_searchTarget.Disabled();
		_aiAttack.Disabled();
	}
	public override void RepelHandle(params object[] obj)
	{
		base.RepelHandle(obj);
		_aiAttack.Disabled();
		_searchTarget.Active();
	}
}
