/*
 * Drives a melee unit whose move component finds targets by probing below it. After the fall, the
 * move searches, and a found target (positive state) starts the melee attack. The attack's finish
 * decides the next step: -1 restarts the fall, and anything else searches again.
 */
using Core.MVC;
using UnityEngine;
public class ViewSuslik : ViewUnit
{
	private UnitAIFall _aiFall;
	private UnitAISuslikMove _aiMove;
	public override void Init(Model model)
	{
		base.Init(model);
		_aiFall = gameObject.Get<UnitAIFall>();
		_aiMove = gameObject.Get<UnitAISuslikMove>();
		_aiAttack = gameObject.Get<UnitAIMeleeAttack>();
		ModelUnit modelUnit = model as ModelUnit;
		_aiFall.Init("suslik_drop");
		// The unit's own transform is the search origin.
		_aiMove.Init(modelUnit.moveSpeed, gameObject.transform, modelUnit.attackRange, 509952);
		((UnitAIMeleeAttack)_aiAttack).Init(modelUnit.attackInterval, modelUnit.attackRange, modelUnit.lowDamage, modelUnit.highDamage, "suslik_attack_01");
		_aiDie.SetDieAuido("suslik_death");
		_aiFall.AddFinishAction(FallFinish);
		_aiMove.AddFinishAction(MoveFinish);
		_aiAttack.AddFinishAction(AttackFinish);
		_aiFall.Active();
	}
	public void FallFinish(int state)
	{
		_aiMove.Active();
	}
	public void MoveFinish(int state)
	{
		// A zero or negative state does nothing here. The move component keeps searching in its
		// own Update while no target is held.
		if (state > 0)
		{
			((UnitAIMeleeAttack)_aiAttack).Active(_aiMove.target, _aiMove._direction);
		}
	}
	public void AttackFinish(int state)
	{
		// A state of -1 from the attack restarts the fall; any other state searches again.
		if (state == -1)
		{
			_aiFall.Active();
		}
		else
		{
			_aiMove.Active();
		}
	}
	protected override void DieHandle(params object[] obj)
	{
		base.DieHandle(obj);
		_aiFall.Disabled();
		_aiMove.Disabled();
		_aiAttack.Disabled();
	}
	public override void GameOver()
	{
		base.GameOver();
		_aiFall.Disabled();
		_aiMove.Disabled();
		_aiAttack.Disabled();
	}
	public override void RepelHandle(params object[] obj)
	{
		base.RepelHandle(obj);
		_aiAttack.Disabled();
		_aiMove.Active();
	}
}
