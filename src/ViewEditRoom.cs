/*
 * Shows a room being placed on the edit grid. Init builds a white diffuse base material, positions
 * the object from the model and binds the grid-move, select and destroy events. Each grid move
 * repositions the object and tints its parts white or red, depending on whether it can be built
 * there. The per-part materials and the base material are destroyed with the object.
 */
using UnityEngine;
using Core.MVC;

public class ViewEditRoom : Core.MVC.View {

	public const int OFFSET_X = 27;
	public const int OFFSET_Y = 0;
	public const int GRID_SIZE = 1;
	public Material mat;
	private Material[] _mats;

	public override void Init(Core.MVC.Model model) {
		mat = new Material(Shader.Find("Diffuse"));
		mat.color = Color.white;

		base.Init(model);
		transform.position = ((ModelEditRoom)model).PointToPos();
		BindModel(EditBuildingEvents.UpdateGridPos, UpdateGridPos);
		BindModel(EditBuildingEvents.SelectBuiding, SelectBuilding);
		BindModel(EditBuildingEvents.DestroyBuilding, DestroyBuilding);
	}

	void DestroyBuilding(params object[] objs) {
		Destroy(this.gameObject);
	}

	protected override void OnDestroy() {
		Destroy(mat);
		if (_mats != null) {
			foreach (Material m in _mats) {
				Destroy(m);
			}
		}
		mat = null;
		base.OnDestroy();
	}

	void SelectBuilding(params object[] objs) {

	}

	void UpdateGridPos(params object[] objs) {
		transform.position = ((ModelEditRoom)_myModel).PointToPos();
		// objs[0] must be a bool that says whether the room can be built at the new position.
		bool canBuild = (bool)objs[0];
		MeshRenderer[] mrs = this.GetComponentsInChildren<MeshRenderer>();
		if (_mats == null) {
			_mats = new Material[mrs.Length];
		}
		for (int i = 0; i < mrs.Length; i++) {
			if (mrs[i].sharedMaterial == null) {
				continue;
			}
			Texture tex = mrs[i].sharedMaterial.mainTexture;
			// Each part gets its own copy of mat, made once, so that it keeps its own texture.
			if (_mats[i] == null) {
				_mats[i] = new Material(mat);
			}
			mrs[i].sharedMaterial = _mats[i];
			if(canBuild) {
				mrs[i].sharedMaterial.color = Color.white;
			} else {
				mrs[i].sharedMaterial.color = Color.red;
			}
			mrs[i].sharedMaterial.mainTexture = tex;
		}
	}

	//-------------------------------------------------
	/*
	 * Pos
	 */
	public static Vector2i WorldPosToGridPos(Vector3 vec) {
		// The grid starts at x = OFFSET_X, and the int cast truncates toward zero. So x 26.5 gives
		// (26.5-27)/1 = -0.5, which becomes cell 0, the same cell as x 27.5.
		return new Vector2i((int)((vec.x - OFFSET_X) / GRID_SIZE), (int)(vec.y / GRID_SIZE));
	}

	public static Vector2i DeltaPosToGridDeltaPos(Vector3 vec) {
		return new Vector2i((int)(vec.x / GRID_SIZE), (int)(vec.y / GRID_SIZE));
	}

	/// <summary>
	/// Inverse of WorldPosToGridPos for whole cells: cell (3, 2) gives (30, 2, 0).
	/// </summary>
	public static Vector3 PointToPos(int gridX, int gridY) {
		return new Vector3(gridX * GRID_SIZE + OFFSET_X, gridY * GRID_SIZE);
	}
}
