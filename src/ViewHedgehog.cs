/*
 * Drives a hedgehog through the fall, direction, move and attack chain. Its direction search
 * receives the attack range rather than zero. The attack gets the move's target plus the searched
 * direction.
 */
using Core.MVC;
using UnityEngine;
public class ViewHedgehog : ViewUnit
{
	private UnitAIFall _aiFall;
	private UnitAIFindDirection _aiDirection;
	private UnitAIHedgehogMove _aiMove;
	public override void Init(Model model)
	{
		base.Init(model);
		_aiFall = gameObject.Get<UnitAIFall>();
		_aiDirection = gameObject.Get<UnitAIFindDirection>();
		_aiMove = gameObject.Get<UnitAIHedgehogMove>();
		_aiAttack = gameObject.Get<UnitAIHedgehogAttack>();
		ModelUnit modelUnit = model as ModelUnit;
		_aiFall.Init("hedgehog_drop");
		// Unlike the bear and cat, the attack range is passed here instead of 0.
		_aiDirection.Init(attackPos, 247808, modelUnit.attackRange);
		_aiMove.Init(modelUnit.moveSpeed, attackPos, modelUnit.attackRange, 509952);
		((UnitAIHedgehogAttack)_aiAttack).Init(modelUnit.attackInterval, modelUnit.attackRange, modelUnit.lowDamage, modelUnit.highDamage, "hedgehog_attack_01");
		_aiDie.SetDieAuido("hedgehog_death");
		_aiFall.AddFinishAction(_aiDirection.Active);
		_aiDirection.AddFinishAction(FindDirectionFinish);
		_aiMove.AddFinishAction(MoveFinish);
		_aiAttack.AddFinishAction(AttackFinish);
		_aiFall.Active();
	}
	private void FindDirectionFinish(int state)
	{
		_aiMove.Active(_aiDirection.direction);
	}
	private void MoveFinish(int state)
	{
		// A positive state attacks; zero or negative returns to falling.
		if (state > 0)
		{
			((UnitAIHedgehogAttack)_aiAttack).Active(_aiMove.target, _aiDirection.direction);
		}
		else
		{
			_aiFall.Active();
		}
	}
	private void AttackFinish(int state)
	{
		// Each attack ends with a fresh direction search started with state 0.
		_aiDirection.Active(0);
	}
	protected override void DieHandle(params object[] obj)
	{
		base.DieHandle(obj);
		_aiFall.Disabled();
		_aiDirection.Disabled();
		_aiMove.Disabled();
		_aiAttack.Disabled();
	}
	public override void GameOver()
	{
		base.GameOver();
		_aiFall.Disabled();
		_aiDirection.Disabled();
		_aiMove.Disabled();
		_aiAttack.Disabled();
	}
	public override void RepelHandle(params object[] obj)
	{
		base.RepelHandle(obj);
		// Repel stops the attack and resumes moving without searching for a new direction.
		_aiAttack.Disabled();
		_aiMove.Active(_aiDirection.direction);
	}
}
