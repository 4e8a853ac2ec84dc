/*
 * Room view that registers on the grid as castle core and plays its rob particle effect on each
 * hit before the usual red flash.
 */
using UnityEngine;


// 房间类型
public class ViewCoreRoom : ViewBlock
{
	public ParticleSystem robEff;

	public override void Init(Core.MVC.Model model)
	{

		base.Init(model);

		RegistToGrid(GridItemType.CastleCore);

		
		BindModel(BlockEvents.GetAttack, GetAttackHandle);
	}
	
	
	
	

	public void SetDestoryAction(System.Action action)
	{
		_coreDestory = action;
	}


	public override void GetAttackHandle (object[] objs)
	{
		if (robEff != null)
		{
			robEff.Play();
		}
		base.GetAttackHandle (objs);
	}
}
