/*
 * Drives a melee mantis through the fall, direction, move and melee attack chain. Each attack ends
 * with a new direction search. It passes the penguin drop and attack sound names. It has no repel
 * override, so repel reaches only the empty base handler.
 */
using Core.MVC;
using UnityEngine;
public class ViewMantis : ViewUnit
{
	private UnitAIFall _aiFall;
	private UnitAIFindDirection _aiDirection;
	private UnitAIMantisMove _aiMove;
	public override void Init(Model model)
	{
		base.Init(model);
		_aiFall = gameObject.Get<UnitAIFall>();
		_aiDirection = gameObject.Get<UnitAIFindDirection>();
		_aiMove = gameObject.Get<UnitAIMantisMove>();
		_aiAttack = gameObject.Get<UnitAIMeleeAttack>();
		ModelUnit modelUnit = model as ModelUnit;
		_aiFall.Init("icePenguin_drop");
		_aiDirection.Init(attackPos, 247808, 0f);
		_aiMove.Init(modelUnit.moveSpeed, attackPos, modelUnit.attackRange, 509952);
		((UnitAIMeleeAttack)_aiAttack).Init(modelUnit.attackInterval, modelUnit.attackRange, modelUnit.lowDamage, modelUnit.highDamage, "icePenguin_attack_01");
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
		// A positive state attacks; zero or negative restarts the fall.
		if (state > 0)
		{
			// The move component is disabled first, so it is inactive while the attack runs.
			_aiMove.Disabled();
			((UnitAIMeleeAttack)_aiAttack).Active(_aiMove.target, _aiDirection.direction);
		}
		else
		{
			_aiFall.Active();
		}
	}
	private void AttackFinish(int state)
	{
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
}
