/*
 * Bomb or trap block that stays dormant until hit: a hit starts its search AI, a finished search
 * hands its targets to the attack AI, and a finished attack stops the search and runs the action
 * set by SetBombAction.
 */
using UnityEngine;

/// <summary>
/// Bomb block.指炸弹，和可触发块。
/// 因为受区域限制，这个类只有做这两个都方可
/// </summary>
public class ViewBombBlock :ViewBlock {
	private System.Action _bombAction;

	private DefenseAIBombSearch _bombSearch;
	private DefenseAIBombAttack _bombAttack;
	
	public override void Init(Core.MVC.Model model)
	{
		base.Init(model);
		
		RegistToGrid(GridItemType.Defense);
		
	}
	
	
	public void InitAI(DefenseAIBombSearch aiSearch, DefenseAIBombAttack aiAttack)
	{
		_bombSearch = aiSearch;
		_bombAttack = aiAttack;
		ModelCoreDefense curModel = _myModel as ModelCoreDefense;
		_bombSearch.Init(firePos, curModel.searchRadius, curModel.attackInterval, (int)Layers.Military);
		_bombAttack.Init(firePos, curModel.modelBullet, curModel.searchRadius, curModel.attackInterval, curModel.attackHeight);

		
		_bombSearch.AddFinishAction(SearchFinish);

		_bombAttack.AddFinishAction(AttackFinish);
		
		// Both AIs start disabled and live in this class's own fields, not _aiSearch or _aiAttack,
		// so ViewBlock.Update never reactivates them after a freeze.
		_bombSearch.Disabled();
		_bombAttack.Disabled();
	}

	private void SearchFinish()
	{
		_bombAttack.Active(_bombSearch.targets, 0);
	}
	
	/// <summary>
	/// Replaces the base hit handler, so this block gets no red flash; hits while the search is
	/// already enabled do nothing.
	/// </summary>
	public override void GetAttackHandle(object[] objs)
	{
		if (!_bombSearch.enabled)
		{
			_bombSearch.Active();
		}
	}
	
	private void AttackFinish()
	{
		_bombSearch.Disabled();
		if (_bombAction != null)
		{
			_bombAction();
		}
	}
	
	public void  SetBombAction(System.Action action)
	{
		_bombAction = action;
	}
}
