/*
 * The battle's scene objects: a view for each of the castle's rooms, defences and units, and for each
 * unit and missile the attacker sends in (ModelMilitary's CreateUnit and CreateMissile), each taken
 * from its prefab. A prefab that cannot be had is skipped. The buildings stand under this object, a
 * child of ManagerBattlefield, so that the castle shakes with it.
 */
using System.Collections.Generic;
using UnityEngine;
using Core.Asset;
using Core.MVC;

public class ViewBattlefield : View
{
	private List<ViewBuilding> _buildings = new List<ViewBuilding>();
	private List<ViewUnit> _units = new List<ViewUnit>();

	public override void Init(Model model)
	{
		base.Init(model);
		ModelBattlefield battlefield = (ModelBattlefield)model;
		foreach (ModelRoom room in battlefield.modelCastle.modelRoomList)
		{
			CreateBuilding(room);
		}
		foreach (ModelDefense defense in battlefield.modelCastle.modelDefenseList)
		{
			CreateBuilding(defense);
		}
		foreach (ModelUnit unit in battlefield.modelCastle.modelMilitoryList)
		{
			CreateUnit(unit);
		}

		View military = gameObject.AddComponent<View>();
		military.Init(battlefield.modelMilitary);
		military.BindModel(MilitaryEvents.CreateUnit, CreateUnitHandle);
		military.BindModel(MilitaryEvents.CreateMissile, CreateMissileHandle);
	}

	private T CreateView<T>(string path, Model model) where T : View
	{
		GameObject go = AssetPrefabFactory.Instance.GetAsset(path);
		T view = go == null ? null : go.GetComponent<T>();
		if (view == null)
		{
			Debug.Log("ViewBattlefield: no prefab " + path);
			return null;
		}
		view.Init(model);
		return view;
	}

	private void CreateBuilding(ModelBuilding building)
	{
		ViewBuilding view = CreateView<ViewBuilding>(building.prefabPath, building);
		if (view != null)
		{
			view.transform.parent = transform;
			_buildings.Add(view);
		}
	}

	private void CreateUnit(ModelUnit unit)
	{
		ViewUnit view = CreateView<ViewUnit>(unit.PrefabPath, unit);
		if (view != null && !_units.Contains(view))
		{
			_units.Add(view);
		}
	}

	private void CreateUnitHandle(params object[] objs)
	{
		CreateUnit((ModelUnit)objs[0]);
	}

	private void CreateMissileHandle(params object[] objs)
	{
		ModelMissile missile = (ModelMissile)objs[0];
		CreateView<ViewMissile>(missile.PrefabPath, missile);
	}

	public void GameOver()
	{
		foreach (ViewUnit unit in _units)
		{
			if (unit.isAlive)
			{
				unit.GameOver();
			}
		}
	}

	public int GetMilitaryLifeCount(string unitId)
	{
		int count = 0;
		foreach (ViewUnit unit in _units)
		{
			if (unit.isAlive && ((ModelUnit)unit.MyModel).UnitID == unitId)
			{
				count++;
			}
		}
		return count;
	}

	public void Flee(Vector3 pos)
	{
		foreach (ViewUnit unit in _units)
		{
			if (unit.isAlive)
			{
				unit.Flee(pos);
			}
		}
	}

	public Vector3 GetCastlePos(string id)
	{
		foreach (ViewBuilding building in _buildings)
		{
			ModelRoom room = building.MyModel as ModelRoom;
			if (room != null && room.GetRoomID == id)
			{
				return building.transform.position;
			}
		}
		return Vector3.zero;
	}
}
