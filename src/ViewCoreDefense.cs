/*
 * Defense view whose two AIs loop: the search AI finds a target and hands it to the attack AI, and
 * when the attack finishes the search is activated again.
 */
using UnityEngine;


// 箭塔类型的防御，搜索就攻击
public class ViewCoreDefense : ViewBlock
{
	public override void Init(Core.MVC.Model model)
	{
		base.Init(model);
		RegistToGrid(GridItemType.Defense);
	}

	public void InitAI(DefenseAISearch aiSearch, DefenseAIAttack aiAttack)
	{
		_aiSearch = aiSearch;
		_aiAttack = aiAttack;
	
		ModelCoreDefense curModel = _myModel as ModelCoreDefense;

		aiSearch.Init(firePos, curModel.searchRadius, curModel.attackInterval, (int)Layers.Military);
		aiAttack.Init (firePos, curModel.modelBullet, curModel.searchRadius, curModel.attackInterval);

		_aiSearch.AddFinishAction(SearchFinish);
		_aiAttack.AddFinishAction(_aiSearch.Active);
		
		// Search starts active and attack disabled, so the loop begins with a search.
		_aiSearch.Active();
		_aiAttack.Disabled();
	}

	private void SearchFinish()
	{
		(_aiAttack as DefenseAIAttack).Active((_aiSearch as DefenseAISearch).target);
	}
	
	/// <summary>
	/// The stored action runs in ViewBlock.BeDestoryHandle when the block is destroyed.
	/// </summary>
	public void SetDestoryAction(System.Action action)
	{
		_coreDestory = action;
	}
}
