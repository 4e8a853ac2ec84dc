/*
 * Drives a unit that falls, moves sideways and attacks with its own AI set, and replaces the base
 * death and game-over handling. Init measures clearance to the walls on both sides and hands it to
 * the mover. Death either plays the death component alone or, for a heavy hit, also spins the unit
 * and reclaims it two seconds later.
 */
using Core.MVC;
using UnityEngine;
public class ViewGeBulin : ViewUnit
{
	private UnitAIGebulinFall _aiFall;
	private UnitAIGeBulinMove _aiMove;
	private UnitAIGeBulinDie _aiDeath;
	private TweenRotation _rotation;
	private UnitAIGeBulinGameOver _aiGeBulingGameOver;
	public override void Init(Model model)
	{
		base.Init(model);
		_aiFall = gameObject.Get<UnitAIGebulinFall>();
		_aiMove = gameObject.Get<UnitAIGeBulinMove>();
		_aiAttack = gameObject.Get<UnitAIGeBulinAttack>();
		_aiDeath = gameObject.Get<UnitAIGeBulinDie>();
		_rotation = gameObject.Get<TweenRotation>();
		_aiGeBulingGameOver = gameObject.Get<UnitAIGeBulinGameOver>();
		// The tween turns a full circle around z every 0.2 seconds and loops. It only plays on a
		// heavy-hit death.
		_rotation.from.Set(0f, 0f, 0f);
		_rotation.to.Set(0f, 0f, 360f);
		_rotation.duration = 0.2f;
		_rotation.style = UITweener.Style.Loop;
		ModelUnit modelUnit = model as ModelUnit;
		_aiFall.Init();
		RaycastHit hitInfo;
		float leftDistance = 0f;
		float rightDistance = 0f;
		// Each distance stays 0 when no wall lies within 10 units along that ray.
		if (Physics.Raycast(attackPos.position, Vector3.right, out hitInfo, 10f, (int)Layers.RoomWall))
		{
			leftDistance = Vector3.Distance(attackPos.position, hitInfo.point);
		}
		if (Physics.Raycast(attackPos.position, Vector3.left, out hitInfo, 10f, (int)Layers.RoomWall))
		{
			rightDistance = Vector3.Distance(attackPos.position, hitInfo.point);
		}
		_aiMove.Init(modelUnit.moveSpeed, attackPos, modelUnit.attackRange, (int)Layers.Military, leftDistance, rightDistance);
		((UnitAIGeBulinAttack)_aiAttack).Init(modelUnit.attackInterval, modelUnit.attackRange, modelUnit.lowDamage, modelUnit.highDamage, "gebulin_attack_01");
		_aiDeath.Init("gebulin_death");
		_aiGeBulingGameOver.Init();
		_aiFall.AddFinishAction(FallFinish);
		_aiMove.AddFinishAction(MoveFinish);
		_aiAttack.AddFinishAction(AttackFinish);
		_aiFall.Active();
	}
	private void FallFinish(int state)
	{
		// After landing, the move always starts with 1. After an attack it resumes with the
		// current direction cast to int.
		_aiMove.Active(1);
	}
	private void MoveFinish(int state)
	{
		// A positive state attacks with the mover's target, point and direction. Zero or negative
		// restarts the fall.
		if (state > 0)
		{
			((UnitAIGeBulinAttack)_aiAttack).Active(_aiMove.target, _aiMove.attackPos, _aiMove._direction);
		}
		else
		{
			_aiFall.Active();
		}
	}
	private void AttackFinish(int state)
	{
		_aiMove.Active((int)_aiMove._direction);
	}
	protected override void DieHandle(params object[] obj)
	{
		// The isAlive guard makes every Die event after the first do nothing. The base DieHandle
		// is not called, so reclaiming happens here only on a heavy hit.
		if (isAlive)
		{
			isAlive = false;
			lifebar.Hide();
			_aiAttack.Disabled();
			_aiMove.Disabled();
			_aiFall.Disabled();
			if (_aiGravity)
			{
				_aiGravity.Disabled();
			}
			// The first event argument picks the death type: above 2000, for example 2500, counts
			// as a heavy hit. A value of 2000 or less plays only the death component.
			bool killing = (int)obj[0] > 2000;
			_aiDeath.Active(killing);
			NotifyManager.RaiseEvent(EventTypes.CoreDestory, "10000", BuildingTypes.RoomCore);
			if (killing)
			{
				_rotation.PlayForward();
				// Invoke calls by method name, so ReclaimedObject must keep that exact name.
				Invoke("ReclaimedObject", 2f);
			}
		}
	}
	private void ReclaimedObject()
	{
		Reclaimed();
	}
	public override void GameOver()
	{
		// Game over skips the base handling and uses this unit's own game-over component.
		_aiGeBulingGameOver.Active();
		_aiMove.Disabled();
		_aiAttack.Disabled();
	}
}
