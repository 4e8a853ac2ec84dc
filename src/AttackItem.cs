/* A slot of the attack table: an AttackSelect whose shown count can be read back. The table holds only
   what may be used, missiles too, so its slots show no lock. */
public class AttackItem : AttackSelect
{
	public new void Init(int id, int count, string icon, bool isSelect)
	{
		base.Init(id, count, icon, isSelect);
		objlock.SetActive(false);
	}

	public int GetCount()
	{
		int count;
		int.TryParse(lblCount.text, out count);
		return count;
	}
}
