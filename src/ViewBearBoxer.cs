/*
 * Drives a melee bear unit by chaining AI components through finish callbacks: falling leads to a
 * direction search, then a move, then a punch, after which a new direction is searched. A move
 * ending with state 1 restarts the fall. Death and game over disable every component, and repel
 * redirects the chain.
 */
using Core.MVC;
using UnityEngine;
public class ViewBearBoxer : ViewUnit
{
	private UnitAIFall _aiFall;
	private UnitAIFindDirection _aiDirection;
	private UnitAIMove _aiMove;
	public override void Init(Model model)
	{
		base.Init(model);
		_aiFall = gameObject.Get<UnitAIFall>();
		_aiDirection = gameObject.Get<UnitAIFindDirection>();
		_aiMove = gameObject.Get<UnitAIMove>();
		_aiAttack = gameObject.Get<UnitAIPunchAttack>();
		ModelUnit modelUnit = model as ModelUnit;
		_aiFall.Init("bear_drop");
		_aiDirection.Init(attackPos, 245760, 0f);
		_aiMove.Init(modelUnit.moveSpeed, attackPos, modelUnit.attackRange, 247808);
		((UnitAIPunchAttack)_aiAttack).Init(modelUnit.attackInterval, modelUnit.attackRange, modelUnit.lowDamage, modelUnit.highDamage, "bear_attack_01");
		_aiFall.AddFinishAction(FallFinish);
		_aiDirection.AddFinishAction(FindDirectionFinish);
		_aiMove.AddFinishAction(MoveFinish);
		_aiAttack.AddFinishAction(AttackFinish);
		_aiFall.Active();
	}
	private void FallFinish(int state)
	{
		// The fall's finish state is passed straight on as the direction search's argument.
		_aiDirection.Active(state);
	}
	private void FindDirectionFinish(int state)
	{
		_aiMove.Active(_aiDirection.direction);
	}
	private void MoveFinish(int state)
	{
		// State 1 sends the bear back to falling. Any other state punches the target and position
		// the move found, facing the searched direction.
		if (state == 1)
		{
			_aiFall.Active();
		}
		else
		{
			((UnitAIPunchAttack)_aiAttack).Active(_aiMove.target, _aiMove.attackPos, _aiDirection.direction);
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
		// Skips the AI components when Init has not yet fetched them.
		if (_aiFall != null)
		{
			_aiFall.Disabled();
			_aiDirection.Disabled();
			_aiMove.Disabled();
			_aiAttack.Disabled();
		}
	}
	public override void RepelHandle(params object[] obj)
	{
		// After a repel the punch stops and movement resumes in the last searched direction,
		// without a new search.
		base.RepelHandle(obj);
		_aiAttack.Disabled();
		_aiMove.Active(_aiDirection.direction);
	}
}
