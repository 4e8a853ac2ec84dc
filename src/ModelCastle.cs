/*
 * Builds the enemy castle for one map from its CSV template, sorting each listed building into
 * rooms, defenses or defending units, and parses the star and win rewards into (type, param1,
 * param2) entries. During battle CoreDestory tallies destroyed buildings for DestoryRate and the
 * per-room counts, and wipes out the defending units when the command core falls. GetStarReward
 * and GetWinReward pay out into rewardInfo and into PlayerPrefs counters keyed by item id, the
 * same kind of key ModelInventory reads for missile stock. Init must run before any other member,
 * since it creates the lists and dictionaries.
 */
using System.Collections.Generic;
using UnityEngine;
using Core.MVC;
using Core.CSV;

public class ModelCastle : Model {

	// 房间
	public List<ModelRoom> modelRoomList;

	// 防御设施
	public List<ModelDefense> modelDefenseList;


	public struct RewardInfo
	{
		public int diamond;
		public Dictionary<int, int> itemList;
	}

	public struct StarReward
	{
		public int type;
		public int param1;
		public int param2;
	}

	/// <summary>
	/// One reward list per star tier, index 0 for the first star; an entry stays null when that
	/// tier's reward string is empty.
	/// </summary>
	public List<ModelCastle.StarReward>[] rewardList = new List<ModelCastle.StarReward>[3];
	public List<ModelCastle.StarReward> winRewardList = new List<ModelCastle.StarReward>();
	
	/// <summary>
	/// Added to every building's grid x in Init, shifting the whole castle 45 cells along x.
	/// </summary>
	private int _offset = 45;

	public List<ModelUnit> modelMilitoryList;

	/// <summary>
	/// Rooms plus defenses only; defending units are not counted, so they never affect DestoryRate.
	/// </summary>
	private int _totalCount;
	private int _destoryCount;

	private TemplateCastleMap mCastleMap;

	private Dictionary<string, int> mDestoryRoomList;
	
	private bool _roomCoreDestory;
	
	public RewardInfo rewardInfo;

	public void Init(string mapID)
	{
		modelRoomList = new List<ModelRoom>();
		modelDefenseList = new List<ModelDefense>();
	    mDestoryRoomList = new Dictionary<string, int>();
		rewardInfo = new RewardInfo();
		rewardInfo.itemList = new Dictionary<int, int>();
		modelMilitoryList = new List<ModelUnit> ();


		mCastleMap = CSVManager.GetInstance().GetData<TemplateCastleMap> (mapID);
		
		// The three template fields are parallel lists: entry i of buildingId is placed at entry i
		// of gridX and gridY.
		string[] buildingIDs = ToolExtensionMethod.ToStringArray(mCastleMap.buildingId);
		int[] positionXS = ToolExtensionMethod.ToIntArray(mCastleMap.gridX);
		int[] positionYS = ToolExtensionMethod.ToIntArray(mCastleMap.gridY);

		// 通过gridID获得栅格位置
		for (int i = 0; i < buildingIDs.Length; ++i) {

			string id = buildingIDs[i];
			int x = positionXS[i];
			int y = positionYS[i];

			// An id with a room template is a room without consulting the ConstantFun checks; ids
			// matching none of the three branches are skipped.
			TemplateRoom tempRoom = CSVManager.GetInstance().GetData<TemplateRoom>(id);
			if (tempRoom != null)
			{
				
				ModelRoom room = new ModelRoom();
				room.Init(id, x  + _offset, y);
				modelRoomList.Add(room);
			} else if (ConstantFun.IsDefenseRoom(int.Parse(id))) 
			{
				
				ModelDefense defense = new ModelDefense();
				defense.Init(id, x  + _offset, y);
				modelDefenseList.Add(defense);
			}
			else if (ConstantFun.IsDefenseMilitary(int.Parse(id)))
			{
				
				ModelUnit unit = new ModelUnit();
				unit.Init(id, ModelGrid.PointToPos(x + _offset ,y));
				modelMilitoryList.Add(unit);
			}
		}
		
		_totalCount = modelDefenseList.Count + modelRoomList.Count;

		if (mCastleMap.reward1 != string.Empty)
		{
			FillRewardInfo(0,mCastleMap.reward1);
		}
		if (mCastleMap.reward2 != string.Empty)
		{
			FillRewardInfo(1,mCastleMap.reward2);
			
		}
		if (mCastleMap.reward3 != string.Empty)
		{
			FillRewardInfo(2,mCastleMap.reward3);
		}
		if (mCastleMap.winReward != string.Empty)
		{
			// Read in triples, so [1, 100, 0, 2, 7, 3] gives a type 1 entry with param1 100 and a
			// type 2 entry for item 7 with amount 3; StarReward is a struct, so reusing one
			// variable still adds an independent copy each time.
			int[] wins = mCastleMap.winReward.ToIntArray();
			StarReward winStart =new StarReward();
			for (int i = 0; i < wins.Length && wins.Length > 2; i +=3)
			{
				winStart.type = wins[i];
				winStart.param1 = wins[i + 1];
				winStart.param2 = wins[i + 2];
										
				winRewardList.Add(winStart);
			}
			
		}
		
	}


	/// <summary>
	/// Replaces rewardList[index] with triples parsed the same way as the win reward; fewer than
	/// three numbers leave the list empty.
	/// </summary>
	private void FillRewardInfo(int index,string rewardInfo)
	{
		rewardList[index] = new List<ModelCastle.StarReward>();
		StarReward tempStart = new StarReward();
		int[] rewards = rewardInfo.ToIntArray();
		for (int i = 0; i < rewards.Length && rewards.Length > 2; i +=3)
		{
			tempStart.type = rewards[i];
			tempStart.param1 = rewards[i + 1];
			tempStart.param2 = rewards[i + 2];
										
			rewardList[index].Add(tempStart);
		}
	}
	
	
	

	/// <summary>
	/// Every call counts toward DestoryRate and the room's tally, even after the core has fallen.
	/// The first call with BuildingTypes.RoomCore hits each living defending unit for 10000, less
	/// its defense, and sets the core flag; later calls stop after counting.
	/// </summary>
	public void CoreDestory(string roomId, BuildingTypes buildType)
	{
		_destoryCount++;

		if (!mDestoryRoomList.ContainsKey(roomId))
		{
			mDestoryRoomList.Add(roomId, 1);
		}
		else
		{
			mDestoryRoomList[roomId] ++;
		}
		
		if (_roomCoreDestory)
		{
			return;
		}
		// 如果是指挥中心直接爆掉

		if (buildType == BuildingTypes.RoomCore)
		{
			foreach (ModelUnit unit in modelMilitoryList)
			{
				if (!unit.isAlive)
				{
					continue;
				}
				unit.GetAttack(10000);
			}
		}

		_roomCoreDestory = buildType == BuildingTypes.RoomCore;
	}

	public float DestoryRate
	{
		get
		{
			// For example 3 of 12 buildings gives 0.25; as float division, a castle with no rooms
			// or defenses gives NaN or Infinity instead of throwing.
			return _destoryCount * 1f / _totalCount;
		}
	}

	public bool RoomCoreDestory
	{
		get
		{
			return _roomCoreDestory;
		}
	}
	
	
	
	public int GetCastleDestoryCount(string roomId)
	{
		if (mDestoryRoomList.ContainsKey(roomId))
		{
			return mDestoryRoomList[roomId];
		}
		else
		{
			return 0;
		}
	}
	
	
	

	/// <summary>
	/// Pays the tiers newly earned, capped at three: going from 1 to 3 stars pays rewardList[1] and
	/// rewardList[2]. Nothing is paid unless curStar is above beforStar, and null tiers are
	/// skipped.
	/// </summary>
	public void GetStarReward(int beforStar, int curStar)
	{
		if (curStar <= 0 || beforStar >= curStar)
		{

			return;
		}
		for (int i =  beforStar; i < 3 && i< curStar; ++i)
		{
			if (rewardList[i] == null)
			{
				continue;
			}

			foreach (StarReward item in rewardList[i])
			{
				GetReward(item.type, item.param1, item.param2);
				
			}
		}
		
	}

	public void GetWinReward()
	{
		foreach (StarReward item in winRewardList)
		{
			GetReward(item.type, item.param1, item.param2);
		}

	}

	/// <summary>
	/// Type 1 adds param1 diamonds, type 2 adds param2 of item param1; each goes both into
	/// rewardInfo and into a PlayerPrefs counter, diamonds under the fixed key 50000 and items
	/// under their id. Other types are ignored.
	/// </summary>
	private void GetReward(int type, int param1, int param2)
	{
		if (type == 1)  // 钻石
		{
			int key = 50000;
			rewardInfo.diamond += param1;
			PlayerPrefs.SetInt(key.ToString(),PlayerPrefs.GetInt(key.ToString(),0) + param1);
		}else if (type ==2)
		{
			PlayerPrefs.SetInt(param1.ToString(),PlayerPrefs.GetInt(param1.ToString(),0) + param2);
			if (rewardInfo.itemList.ContainsKey(param1))
			{
				rewardInfo.itemList[param1] += param2;
			}else
			{
				rewardInfo.itemList.Add(param1, param2);
			}
		}
	}

	public string UnlockMilitary()
	{
		return mCastleMap.unlock;
	}


	/// <summary>
	/// Returns the id of the first unit ConstantFun.IsBoss accepts, or 0 if none; ids must be
	/// numeric or int.Parse throws.
	/// </summary>
	public int GetBossId()
	{
		foreach (ModelUnit unit in modelMilitoryList)
		{
			if (ConstantFun.IsBoss(int.Parse(unit.UnitID)))
			{
				return int.Parse(unit.UnitID);
			}
		}
		return 0;
	}
	
	
}
