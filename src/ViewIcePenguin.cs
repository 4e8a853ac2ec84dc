/*
 * Drives a ranged penguin that has no move stage. After falling it runs a sphere search for a
 * target and fires from attackPos when one is found. It searches again after each attack or repel.
 */
using Core.MVC;
using UnityEngine;
public class ViewIcePenguin : ViewUnit
{
	private UnitAIFall _aiFall;
	private UnitAISphereSearch _aiSearch;
	public override void Init(Model model)
	{
		base.Init(model);
		_aiFall = gameObject.Get<UnitAIFall>();
		_aiSearch = gameObject.Get<UnitAISphereSearch>();
		_aiAttack = gameObject.Get<UnitAIRangedAttack>();
		ModelUnit modelUnit = model as ModelUnit;
		_aiFall.Init("icePenguin_drop");
		// The search gets the unit's own transform as its origin, together with attackPos.
		_aiSearch.Init(modelUnit.moveSpeed, transform, attackPos, modelUnit.attackRange, 247808);
		((UnitAIRangedAttack)_aiAttack).Init(attackPos, modelUnit.modelBullet, modelUnit.attackInterval, modelUnit.attackRange, "icePenguin_attack_01");
		_aiDie.SetDieAuido("icePenguin_death");
		_aiFall.AddFinishAction(_aiSearch.Active);
		_aiSearch.AddFinishAction(SearchFinish);
		_aiAttack.AddFinishAction(AttackFinish);
		_aiFall.Active();
	}
	private void SearchFinish(int state)
	{
		// Any nonzero state starts the attack on the search's target and point; zero sends the
		// unit back to falling.
		if (state != 0)
		{
			((UnitAIRangedAttack)_aiAttack).Active(_aiSearch.target, _aiSearch.attackPos);
		}
		else
		{
			_aiFall.Active();
		}
	}
	private void AttackFinish(int state)
	{
		_aiSearch.Active(0);
	}
	protected override void DieHandle(params object[] obj)
	{
		base.DieHandle(obj);
		_aiFall.Disabled();
		_aiSearch.Disabled();
		_aiAttack.Disabled();
	}
	public override void GameOver()
	{
		base.GameOver();
		_aiFall.Disabled();
		_aiSearch.Disabled();
		_aiAttack.Disabled();
	}
	public override void RepelHandle(params object[] obj)
	{
		base.RepelHandle(obj);
		_aiAttack.Disabled();
		_aiSearch.Active(0);
	}
}
