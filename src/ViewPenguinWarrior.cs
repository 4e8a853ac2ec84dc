/*
 * Drives a melee penguin through the fall, direction, move and attack chain, and adds a flee mode.
 * Flee stops attacking and moving and runs the flee component with the given position. When the
 * flee finishes, a UnitFleeFinish event is raised for other listeners. A move ending with state 1
 * restarts the fall; any other state disables the move and attacks.
 */
using Core.MVC;
using UnityEngine;
public class ViewPenguinWarrior : ViewUnit
{
	private UnitAIFall _aiFall;
	private UnitAIFindDirection _aiDirection;
	private UnitAIMove _aiMove;
	private UnitAIFlee _aiFlee;
	public override void Init(Model model)
	{
		base.Init(model);
		_aiFall = gameObject.Get<UnitAIFall>();
		_aiDirection = gameObject.Get<UnitAIFindDirection>();
		_aiMove = gameObject.Get<UnitAIMove>();
		_aiAttack = gameObject.Get<UnitAIMeleeAttack>();
		_aiFlee = gameObject.Get<UnitAIFlee>();
		ModelUnit modelUnit = model as ModelUnit;
		_aiFall.Init("penguin_drop");
		_aiDirection.Init(attackPos, 507904, 0f);
		_aiMove.Init(modelUnit.moveSpeed, attackPos, modelUnit.attackRange, 509952);
		((UnitAIMeleeAttack)_aiAttack).Init(modelUnit.attackInterval, modelUnit.attackRange, modelUnit.lowDamage, modelUnit.highDamage, "penguin_attack_01");
		// The flee uses the same move speed as walking.
		_aiFlee.Init(modelUnit.moveSpeed, attackPos);
		_aiDie.SetDieAuido("penguin_death");
		_aiFall.AddFinishAction(_aiDirection.Active);
		_aiDirection.AddFinishAction(FindDirectionFinish);
		_aiMove.AddFinishAction(MoveFinish);
		_aiAttack.AddFinishAction(AttackFinish);
		_aiFlee.AddFinishAction(FleeFinish);
		_aiFall.Active();
	}
	private void FindDirectionFinish(int state)
	{
		_aiMove.Active(_aiDirection.direction);
	}
	private void MoveFinish(int state)
	{
		if (state == 1)
		{
			_aiFall.Active();
		}
		else
		{
			// The move is switched off before attacking, so only the attack component drives the
			// unit.
			_aiMove.Disabled();
			((UnitAIMeleeAttack)_aiAttack).Active(_aiMove.target, _aiDirection.direction);
		}
	}
	private void AttackFinish(int state)
	{
		_aiDirection.Active(0);
	}
	private void FleeFinish(int state)
	{
		// The event carries no arguments, so listeners cannot tell which unit finished fleeing.
		NotifyManager.RaiseEvent(EventTypes.UnitFleeFinish);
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
		_aiAttack.Disabled();
		// Repel resumes moving in the last searched direction.
		_aiMove.Active(_aiDirection.direction);
	}
	public override void Flee(Vector3 pos)
	{
		// Attack and move are disabled first, so neither keeps running alongside the flee.
		_aiAttack.Disabled();
		_aiMove.Disabled();
		_aiFlee.Active(pos);
	}
}
