/* A magic ball's hit (MagicAttack: the model hit and the damage): a unit or a block loses life. */
using Core.MVC;

public class CtrMagicAttack : Controller
{
	public override void RegistEventHandle()
	{
		AddEventHandler(EventTypes.MagicAttack, MagicAttackHandle);
	}

	private void MagicAttackHandle(params object[] objs)
	{
		int demage = (int)objs[1];
		ModelUnit unit = objs[0] as ModelUnit;
		if (unit != null)
		{
			ModelBattlefield.Instance.modelMilitary.UnitGetAttack(unit, demage);
			return;
		}
		ModelBlock block = objs[0] as ModelBlock;
		if (block != null)
		{
			block.GetAttack(demage);
		}
	}
}
