/*
 * Keeps a raid's gold and crystal tally: how much can be looted, how much has been looted and the
 * player's own stock, each loot call refreshing views with the amount left and the player's new
 * total.
 */
using UnityEngine;
using Core.MVC;

public class ModelRecord : Model
{

	public int SpoilsGoldMax
	{
		get
		{
			return _spoilsGoldMax;
		}
	}
	
	public int SpoilsCrystalMax
	{
		get
		{
			return _spoilsCrystalMax;
		}
	}
	
	public int SpoilsGoldGet
	{
		get
		{
			return _spoilsGoldGet;
		}
	}
	
	
	public int SpoilsCrystalGet
	{
		get
		{
			return _spoilsCrystalGet;
		}
	}
	
	
	public int SelfGoldMax
	{
		get
		{
			return _selfGoldMax;
		}
	}
	
	
	public int SelfCrystalMax
	{
		get
		{
			return _selfCrystalMax;
		}
	}
	
	
	public int SelfGold
	{
		get
		{
			return _selfGold;
		}
	}
	
	
	public int SelfCrystal
	{
		get
		{
			return _selfCrystal;
		}
	}




	private int _spoilsGoldMax;
	private int _spoilsCrystalMax;
	private int _spoilsGoldGet;
	private int _spoilsCrystalGet;

	private int _selfGoldMax;
	private int _selfCrystalMax;
	private int _selfGold;
	private int _selfCrystal;

	public void Init(int spoilsGold, int spoilsCrystal, int selfGold, int selfCrystal)
	{
		_spoilsGoldMax = spoilsGold;
		_spoilsCrystalMax = spoilsCrystal;
		_spoilsGoldGet = 0;
		_spoilsCrystalGet = 0;

		// Own stock caps are fixed at 2000000 whatever the arguments.
		_selfGoldMax = 2000000;
		_selfCrystalMax = 2000000;

		_selfGold = selfGold;
		_selfCrystal = selfCrystal;

	}

	public void RobGold(int count)
	{
		// Zero is ignored; any other amount, negative included, is added. With a max of 1000,
		// taking 300 refreshes 700 left and own gold plus 300.
		if (count == 0)
		{
			return;
		}
		
		_spoilsGoldGet += count;
		
		Refresh(RecordEvents.SpoilsGoldChange, _spoilsGoldMax - _spoilsGoldGet);
		Refresh(RecordEvents.SelfGoldChange, _selfGold + _spoilsGoldGet);
	}
	
	/// <summary>
	/// Same as RobGold, for the crystal counters.
	/// </summary>
	public void RobWater(int count)
	{
		if (count == 0)
		{
			return;
		}
		_spoilsCrystalGet += count;

		Refresh(RecordEvents.SpoilsCrystalChange, _spoilsCrystalMax - _spoilsCrystalGet);
		Refresh(RecordEvents.SelfCrystalChange, _selfCrystal + _spoilsCrystalGet);
	}
	
	
}
