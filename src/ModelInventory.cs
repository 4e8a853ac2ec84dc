/*
 * Tracks the attacker's stock for one map: unit counts come from the map's inventory pairs and
 * live in memory, while missile stock is read from and written to PlayerPrefs under the item id.
 * UseInventory spends one item, records per-id use counts, notifies views through Refresh and
 * raises InventoryExhausted when non-missile uses reach the total set through MilitaryTotalCount.
 * Init must run first.
 */
using System.Collections.Generic;
using Core.CSV;
using Core.MVC;
using UnityEngine;

public class ModelInventory : Model
{
	public Dictionary<int, int> _inventoryCount;

	private Dictionary<int, string> _militaryIcon;

	private Dictionary<int, int> mUseCountList;

	private Dictionary<int, string> _militaryDiscription;
	
	private int _totalCount;

	private int _useCount;

	private TemplateCastleMap mCastleMap;

	public void Init(string mapID)
	{

		_militaryIcon = new Dictionary<int, string>();
		_militaryDiscription = new Dictionary<int, string>();
		
		mCastleMap = CSVManager.GetInstance().GetData<TemplateCastleMap>(mapID);

		// Read as [id, count] pairs; icon and description are stored only for ids with a
		// TemplateMilitary row, and a repeated id makes Dictionary.Add throw.
		int[] inventoryIDs = mCastleMap.inventory.ToIntArray();

		_inventoryCount = new Dictionary<int, int>();
		for (int i = 0; i < inventoryIDs.Length; i +=2)
		{
			_inventoryCount.Add(inventoryIDs[i], inventoryIDs[i + 1]);
			TemplateMilitary temp = CSVManager.GetInstance().GetData<TemplateMilitary>(inventoryIDs[i]);
			if (temp != null)
			{
				_militaryIcon.Add(inventoryIDs[i], temp.icon);
				_militaryDiscription.Add(inventoryIDs[i], temp.discription);	
			}
			
		}
		
		
		mUseCountList = new Dictionary<int, int>();
	}

	public int GetCount(int id)
	{
		if (!_inventoryCount.ContainsKey(id))
		{
			return 0;
		}
		return _inventoryCount[id];
	}
	/// <summary>
	/// Unknown ids and non-positive amounts are ignored, so this can neither add ids nor lower a
	/// count.
	/// </summary>
	public void AddCount(int id,int addCount)
	{
		if (!_inventoryCount.ContainsKey(id) || addCount <= 0)
		{
			return;
		}
		_inventoryCount[id] += addCount;
	}
	
	public int GetMissileCount(int id)
	{
		return PlayerPrefs.GetInt(id.ToString(),0);
	}
	
	
	public string GetIcon(int  id)
	{
		if (!_militaryIcon.ContainsKey(id))
		{
			return string.Empty;
		}
		return _militaryIcon[id];
	}

	public string GetDiscription(int id)
	{
		if (!_militaryDiscription.ContainsKey(id))
		{
			return string.Empty;
		}
		return _militaryDiscription[id];
		
	}
	
	

	public int GetUseCount(int id)
	{
		if (!mUseCountList.ContainsKey(id))
		{
			return 0;
		}
		return mUseCountList[id];
	}
	
	
	
	
	/// <summary>
	/// Missile ids are checked only against the saved PlayerPrefs stock, never against
	/// _inventoryCount.
	/// </summary>
	public bool CanUseInventory(int id)
	{
		if (ConstantFun.IsMissile(id))
		{
			int missileCount = PlayerPrefs.GetInt(id.ToString(),0);
			return missileCount > 0;
		}
		
		if (!_inventoryCount.ContainsKey(id))
		{
			return false;
		}
		return _inventoryCount[id] > 0;
	}

	public bool UseInventory(int id)
	{
		// Missile use lowers the saved stock and the use tally but not _useCount, so missiles
		// never bring on InventoryExhausted.
		if (ConstantFun.IsMissile(id))
		{
			int missileCount = PlayerPrefs.GetInt(id.ToString(),0);
			
			if (missileCount  > 0)
			{
				missileCount--;
				PlayerPrefs.SetInt(id.ToString(), missileCount);
				Refresh(InventoryEvents.UseInventory, id, missileCount);
				
				if (!mUseCountList.ContainsKey(id))
				{
					mUseCountList.Add(id, 1);
				}else
				{
					mUseCountList[id]+= 1;

				}
				
				return true;
			}
			
			return false;
		}
		
		
		if (!_inventoryCount.ContainsKey(id))
		{
			return false;
		}


		if (_inventoryCount[id] > 0)
		{
			_inventoryCount[id] -= 1;
			
			if (!mUseCountList.ContainsKey(id))
			{
				mUseCountList.Add(id, 1);
			}else
			{
				mUseCountList[id]+= 1;
				
			}
			
			Refresh(InventoryEvents.UseInventory, id, _inventoryCount[id]);

		    _useCount++;

		    // Testing equality makes the event fire once, on the exact use that reaches the total.
		    if (_useCount == _totalCount)
		    {
		        RaiseEvent(EventTypes.InventoryExhausted);
		    }
			
			return true;
		}
		return false;
	}
	
	
	
	
	public TemplateCastleMap CurCastleMap
	{
		get
		{
			return mCastleMap;
		}
	}
	
	// The units still to be sent: the inventory is exhausted once as many more have been used.
	public int MilitaryTotalCount
	{
		set
		{
			_totalCount = _useCount + value;
		}
	}

	/// <summary>
	/// Adds 30 percent of each configured starting count, rounded up: a count of 7 gives 21, which
	/// is 2 with remainder 1, so 3 is added. The base is the map template, not the current stock.
	/// </summary>
	public void UpdateInventoryCount()
	{
		int[] inventoryIDs = mCastleMap.inventory.ToIntArray();
		for (int i = 0; i < inventoryIDs.Length; i += 2)
		{
			int addCount = 0;
			int tempInt = inventoryIDs[i + 1] * 3;
			addCount = tempInt / 10;
			if (tempInt % 10 > 0)
			{
				addCount++;
			}
			
			_inventoryCount[inventoryIDs[i]] += addCount;
		}
	}
	

}
