/* Keeps the attack id picked in the attack table (ChangeAttackID) on the battle model. */
using Core.MVC;

public class CtrAttackIDChange : Controller
{
	public override void RegistEventHandle()
	{
		AddEventHandler(EventTypes.ChangeAttackID, ChangeAttackIDHandle);
	}

	private void ChangeAttackIDHandle(params object[] objs)
	{
		ModelBattlefield.Instance.AttackID = (int)objs[0];
	}
}
