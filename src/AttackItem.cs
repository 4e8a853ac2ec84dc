/* A slot of the attack table: an AttackSelect whose shown count can be read back. */
public class AttackItem : AttackSelect
{
	public int GetCount()
	{
		int count;
		int.TryParse(lblCount.text, out count);
		return count;
	}
}
