/*
 * The battle being played: the castle, the attacker's inventory, the attacking units, the loot record
 * (the castle's spoils: what its core rooms hold) and the grid of one castle map. DestorySelf drops it.
 */
using Core.MVC;
using UnityEngine;

public class ModelBattlefield : Model
{
	// What ModelRoom puts in each core room, in gold and in water.
	private const int CoreRoomSpoils = 300000;

	private static ModelBattlefield _instance;

	public static ModelBattlefield Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new ModelBattlefield();
			}
			return _instance;
		}
	}

	public ModelCastle modelCastle { get; private set; }
	public ModelInventory modelInventory { get; private set; }
	public ModelMilitary modelMilitary { get; private set; }
	public ModelRecord modelRecord { get; private set; }
	public ModelGrid modelGrid { get; private set; }
	public int AttackID { get; set; }
	public string CurMapID { get; private set; }

	public void Init(string mapId)
	{
		CurMapID = mapId;
		AttackID = 0;
		modelGrid = new ModelGrid();

		modelCastle = new ModelCastle();
		modelCastle.Init(mapId);

		modelInventory = new ModelInventory();
		modelInventory.Init(mapId);
		// A level whose reinforcement was used (AttackItemTable) keeps the extra units.
		if (PlayerPrefs.GetInt((int.Parse(mapId) - 1000 + 60001).ToString()) > 0)
		{
			modelInventory.UpdateInventoryCount();
		}

		modelMilitary = new ModelMilitary();
		modelMilitary.Init();

		int spoils = 0;
		foreach (ModelRoom room in modelCastle.modelRoomList)
		{
			if (room.BuildType == BuildingTypes.RoomCore)
			{
				spoils += CoreRoomSpoils;
			}
		}
		// The player's own gold and crystal are kept nowhere, so they start at 0.
		modelRecord = new ModelRecord();
		modelRecord.Init(spoils, spoils, 0, 0);
	}

	public void DestorySelf()
	{
		modelCastle = null;
		modelInventory = null;
		modelMilitary = null;
		modelRecord = null;
		modelGrid = null;
		AttackID = 0;
		CurMapID = null;
	}
}
