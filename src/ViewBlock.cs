/*
 * Base view for castle blocks: Init binds it to the block model's destroy, collapse, freeze and
 * hit events, after which subclasses place it on the battle grid and attach defense AI. Destroy
 * and collapse take it off the grid and hide it; a freeze disables its AI until Update wakes it,
 * and a hit swaps its renderers to red copies that Update swaps back after 0.2 seconds.
 */
using System;
using Core.Asset;
using Core.MVC;
using UnityEngine;

public class ViewBlock : View
{
    //子弹发射点
    public Transform firePos;
    public ViewBlockLifebar lifeBar;
    public Transform points;

    protected GridItemInfo _theGridItem;
    public bool isAlive;
	
	protected System.Action _coreDestory;
	
	protected DefenseAIBase _aiAttack;
	protected DefenseAIBase _aiSearch;

	private float _frozenStartTime;
	/// <summary>
	/// Together with _frozenStartTime this is a timer; the huge duration keeps Update's unfreeze
	/// check false until FrozenHandle sets a real one.
	/// </summary>
	private float _frozenContinueTime = 2.6843546E+08f;

	/// <summary>
	/// Time of the last hit; the huge value keeps Update's colour restore from running before any
	/// hit, while _sharedMats is still null.
	/// </summary>
	private float _showTime = 2.6843546E+08f;
	private float _existTime;

	protected Material mat;
	private Material[] _sharedMats;
	private Material[] _hitMats;
    public override void Init(Core.MVC.Model model)
    {
		_coreDestory = null;
		// Base for the hit materials, made here and destroyed in OnDestroy.
		mat = new Material(Shader.Find("Diffuse"));
		mat.color = Color.white;
        base.Init(model);
        //初始化血条
        if(lifeBar != null)
			lifeBar.Init(model);

        //指示被创建成功
        isAlive = true;

        //注册事件处理
        BindEventHandler();

		// AI slots are cleared here and filled by subclasses in InitAI, which therefore has to
		// come after Init.
		_aiAttack = null;
		_aiSearch = null;
		_existTime = 0.2f;
		_showTime = 2.6843546E+08f;
    }

    private void BindEventHandler()
    {
        BindModel(BlockEvents.BeDestory, BeDestoryHandle);
        BindModel(BlockEvents.Collapse, CollapseHandle);
		BindModel(BlockEvents.BeFrozen, FrozenHandle);
		
		BindModel(BlockEvents.GetAttack, GetAttackHandle);
    }

	protected void RegistToGrid(GridItemType type)
	{
		_theGridItem = new GridItemInfo();
		_theGridItem.ItemModel = _myModel;
		_theGridItem.type = type;

		// The same grid item is added under every child of points, so one block can fill several
		// cells.
		foreach (Transform point in points)
		{
			ModelBattlefield.Instance.modelGrid.AddItemAt(_theGridItem, point.position);
		}
	}
	
	private void UnRegistFromGrid()
	{
		// Removes at the points' current positions, which must match those used in RegistToGrid.
		foreach (Transform point in points)
		{
			ModelBattlefield.Instance.modelGrid.RemoveItemAt(_theGridItem, point.position);
		}
	}

    protected void BeDestoryHandle(object[] objs)
    {
		UnRegistFromGrid();
        BeRemoved();

        // Runs the callback a subclass set through SetDestoryAction, after the block has left the
        // grid.
        if (_coreDestory != null)
        {
            _coreDestory();
        }
    }

	protected void CollapseHandle(object[] objs)
	{
		float time = (_myModel as ModelBlock).collapseTime;

		// Invoke finds these methods by name, so renaming them breaks collapse; the block leaves
		// the grid halfway through and hides at the end.
		Invoke("UnRegistFromGrid", time * 0.5f);
		Invoke("BeRemoved", time);
	}

	

	
	
	

	private void FrozenHandle(object[] objs)
	{
		float continueTime = (float)objs[0];
		
		_frozenStartTime = Time.time;
		_frozenContinueTime = continueTime;
		// Every DefenseAIBase on the object is disabled, not only the two held in fields.
		DefenseAIBase[] defenseAIs = gameObject.GetComponents<DefenseAIBase>();

		foreach (DefenseAIBase ai in defenseAIs)
		{
			ai.Disabled();
		}
		
		
		string path = "Magic/prefab/FrozenEffect";

		GameObject go = AssetPrefabFactory.Instance.GetInvisibleAsset(path);
		ViewFrozenEffect effect = go.GetComponent<ViewFrozenEffect>();
		effect.Init(continueTime, path, this);
		effect.transform.position = gameObject.transform.position;
		go.SetActive(true);

	}
	

	// 隐藏物体
	protected void BeRemoved()
	{
		isAlive = false;
		gameObject.SetActive(false);
	}
	

	public void Update()
	{
		// Once the freeze time has passed, the search AI is reactivated if there is one, otherwise
		// the attack AI, and the timer is reset so this fires once.
		if ((Time.time - _frozenStartTime) > _frozenContinueTime)
		{

			if (_aiSearch)
			{
				_aiSearch.Active();
			}
			else if (_aiAttack)
			{
				_aiAttack.Active();
			}
			_frozenContinueTime = 2.6843546E+08f;
			_frozenStartTime = Time.time;
		}

		// 0.2 seconds after the last hit, each renderer gets back the material saved at its index.
		if ((Time.time - _showTime) > _existTime)
		{
			
			_showTime = 2.6843546E+08f; 
			
			MeshRenderer[] meshs = GetComponentsInChildren<MeshRenderer>(true);
			for (int i = 0; i < meshs.Length;i ++)
			{
				if (_sharedMats[i] == null)
				{
					continue;
				}
				meshs[i].sharedMaterial = _sharedMats[i];
			}
				
		}
	}
	
	
	public virtual void GetAttackHandle(object[] objs)
	{
		_showTime = Time.time;
		
		MeshRenderer[] meshs = GetComponentsInChildren<MeshRenderer>(true);
		// Both arrays are sized once, from the renderer count at the first hit, and indexed by
		// renderer order.
		if (_hitMats == null)
		{
			_sharedMats = new Material[meshs.Length];
			_hitMats = new Material[meshs.Length];
		}
		for (int i = 0; i < meshs.Length;i ++)
		{
			
			if (meshs[i].sharedMaterial == null)
			{
				continue;
			}

			// Each part flashes in its own red copy of mat with its own texture (made once); Update puts the part's own material back.
			if (_hitMats[i] == null)
			{
				_sharedMats[i] = meshs[i].sharedMaterial;
				_hitMats[i] = new Material(mat);
				_hitMats[i].color = Color.red;
				_hitMats[i].mainTexture = _sharedMats[i].mainTexture;
			}
			meshs[i].sharedMaterial = _hitMats[i];
		}
		
	}

	protected override void OnDestroy()
	{
		// Only materials made by this view are destroyed; the saved originals are left alone.
		Destroy(mat);
		if (_hitMats != null)
		{
			foreach (Material hitMat in _hitMats)
			{
				Destroy(hitMat);
			}
		}
		base.OnDestroy();
	}
	

}
