/*
 * Spawns the attacker's units and missiles once ModelInventory allows the item, then charges it,
 * and counts those still in play. Unit deaths and missile explosions lower the counts, and
 * AttackItemClear is raised when both are down to zero; status effects are passed only to living
 * units.
 */
using UnityEngine;
using Core.MVC;
using Core.CSV;

public class ModelMilitary : Model {

	private int _unitCount;
	private int _missileCount;

	public bool IsAttackItemClear
	{
		get
		{
			return _unitCount <= 0 && _missileCount <= 0;
		}
	}

	public void Init()
	{
		_unitCount = 0;
		_missileCount = 0;
	}

	public void CreateMilitary(int id, Vector3 pos)
	{
		
		if (ModelBattlefield.Instance.modelInventory.CanUseInventory(id))
		{
			// Ids from 10010001 upward become units, lower ids missiles; a missile that cannot
			// reach its target returns early so the item is not charged.
			if (id >= 10010001)
			{
				CreateUnit(id, pos);
			}
			else if (!CreateMissile(id, pos))
			{
				return;
			}

			ModelBattlefield.Instance.modelInventory.UseInventory(id);
		}
	}


	public void CreateUnit(int id, Vector3 pos)
	{
		_unitCount++;

		// Staggers depth as -2 plus (0.5 × count) % 4: the first unit gets -1.5, and the eighth
		// wraps back to -2.
		pos.z = -2 + 1 / 2f * _unitCount % 4;

		ModelUnit unit = new ModelUnit();
		unit.Init(id.ToString(), pos);

		Refresh(MilitaryEvents.CreateUnit, unit);
	}

	public bool CreateMissile(int id, Vector3 pos)
	{
		ModelMissile mis = new ModelMissile();
		mis.Init(id.ToString(), pos);

		Vector3 abPault = mis.TargetPos - mis.InitPos;

		float g = -Physics.gravity.y;
		float v = 30f;

		// tan θ = [v² ± √（v⁴- g(gx² + 2yv²)]/gx
		float tanTheta = (2 * abPault.y + g * ((v * v - abPault.y * g  - Mathf.Sqrt((abPault.y * g - v * v) * (abPault.y * g - v * v) - g * g * (abPault.x * abPault.x + abPault.y * abPault.y))) * 2 / (g * g))) / (2 * abPault.x);

		// NaN never equals itself, so it is detected through its string form; in that case an
		// error message is shown and no missile is counted or sent.
		if (tanTheta.ToString() == float.NaN.ToString())
		{
			UIManager.GetInstance().ShowErrorMessage("超出投射范围");
			return false;
		}

		_missileCount++;

		Refresh(MilitaryEvents.CreateMissile, mis);
		return true;
	}

	private void CreateMagic(int id, Vector3 pos)
	{
	}

	public void UnitGetAttack(ModelUnit unit, int demage)
	{
		// Null or dead units are ignored, so a unit leaves the count only on the hit that kills
		// it.
		if (unit != null && unit.isAlive)
		{
			
			unit.GetAttack(demage);
			
			if (!unit.isAlive)
			{
				_unitCount--;
				RaiseEvent(EventTypes.MilitaryDie, unit.UnitID);
				
				if (IsAttackItemClear)
				{
					RaiseEvent(EventTypes.AttackItemClear);
				}
			}
		}
	}
	
	public void UnitRepel(ModelUnit unit, float distance, int direction)
	{
		if (unit.isAlive)
		{
			unit.Repel(distance, direction);
		}
	}
	
	public void SubAttackSpeed(ModelUnit unit, int percent, float time)
	{
		if (unit.isAlive)
		{
			unit.SubAttackSpeed(percent, time);
		}
	}
	public void StopMove(ModelUnit unit, float time)
	{
		if (unit.isAlive)
		{
			unit.StopMove(time);
		}
	}


	/// <summary>
	/// Lowers the missile count and raises AttackItemClear when no units or missiles remain.
	/// </summary>
	public void MissileExplode()
	{
		_missileCount--;

		if (IsAttackItemClear)
		{
			RaiseEvent(EventTypes.AttackItemClear);
		}
	}
	
	
	
	
	public int UnitCount()
	{
		return _unitCount;
	}

	
}
