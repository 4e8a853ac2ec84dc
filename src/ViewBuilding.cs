/*
 * Base view for buildings. Init places the object at the model's start position, hides the
 * collapse smoke, binds the collapse event and registers the support points' positions with the
 * battlefield grid. On collapse the object is returned to the prefab pool. If smoke exists, this
 * happens after the model's collapse time, with the smoke shown and a sound played; otherwise it
 * happens at once.
 */
using UnityEngine;
using System.Collections.Generic;
using Core.MVC;
using Core.Asset;

public class ViewBuilding : Core.MVC.View {

	public Transform supportingPoints;
	public GameObject collapseSmoke;
	public BuildingTypes _buildType;
	public int _buildId = 0;

	public override void Init(Core.MVC.Model model) {
		base.Init(model);
		BindEventHandler();
		transform.position = ((ModelBuilding)model).InitPos;
		if (collapseSmoke) {
			collapseSmoke.SetActive(false);
		}
		
		AddMonitor();
	}

	protected void AddMonitor() {
		List<Vector3> pos = new List<Vector3>();
		// Iterating a Transform visits its direct children, so each child of supportingPoints
		// gives one support position.
		foreach (Transform trans in supportingPoints) {
			pos.Add(trans.position);
		}
		ModelBattlefield.Instance.modelGrid.AddGridMonitor(
			pos,
			((ModelBuilding)_myModel).SupportPointsRuined
		);
	}

	protected void CollapseHandle(params object[] obj) {
		if (collapseSmoke != null) {
			collapseSmoke.SetActive(true);
			AssetPrefabFactory.Instance.ReclaimAsset(((ModelBuilding)_myModel).prefabPath, gameObject, ((ModelBuilding)_myModel).collapseTime);
			ManagerAudio.PlayAudio("building_destroyed_01");
		} else {
			AssetPrefabFactory.Instance.ReclaimAsset(((ModelBuilding)_myModel).prefabPath, gameObject);
		}
	}

	/// <summary>
	/// A subclass that overrides this loses the collapse binding unless it calls the base method.
	/// </summary>
	protected virtual void BindEventHandler() {
		BindModel(BuildingEvents.Collapse, CollapseHandle);
	}

	public BuildingTypes BuildType {
		get {
			return _buildType;
		}
		set {
			_buildType = value;
		}
	}
}
