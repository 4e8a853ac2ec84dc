/*
 * Holds one missile's stats, loaded from its CSV template by id, plus its fixed launch point, its
 * target and its prefab and effect paths.
 */
using UnityEngine;
using Core.CSV;
using Core.MVC;

public class ModelMissile : Model {

    //攻击力
    public int damage;
    public int radius;
    public int width;
	public int height;

	private string _prefabName;

	private Vector3 _initPos;
	private Vector3 _targetPos;

	public enum MissileType
	{
		MT_Begin,
		MT_Attack,
		MT_Frozen,


	}
	public MissileType _type;
	public float _param;
	public void Init(string id, Vector3 pos)
	{
		// Every missile launches from the same point; the target keeps only pos.x and pos.y, so
		// its z is 0.
		_initPos = new Vector3(12.08f, 1.45f);

        _targetPos = new Vector3(pos.x , pos.y);
		
		TemplateMissile  temp = CSVManager.GetInstance().GetData<TemplateMissile>(id);
		_prefabName = temp.prefab;
		damage = temp.ATK;
		radius = temp.radius;
		width = temp.width;
		height = temp.height;
		// The template's integer type maps onto MissileType by position, 0 being MT_Begin.
		_type = (MissileType)temp.type;
		_param = temp.param;
		
	}

	public Vector3 InitPos
	{
		get
		{
			return _initPos;
		}
	}

	public Vector3 TargetPos
	{
		get
		{
			return _targetPos;
		}
	}

	public string PrefabPath
	{
		get
		{
			return "Missile/Prefab/" + _prefabName;
		}
	}
	
	public string EffectPath
	{
		get
		{
			return "Missile/Prefab/" + _prefabName + "Effect";
		}
	}
	
	

}
