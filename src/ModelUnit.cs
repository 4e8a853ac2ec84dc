/*
 * Stats and health of one fighting unit, loaded from its TemplateMilitary row. Combat code lowers
 * life through GetAttack, while the knockback, slow and stop calls only pass events on for views
 * to act on.
 */
using UnityEngine;
using Core.MVC;
using Core.CSV;

public class ModelUnit : Model {
    public Vector3 initPosition;
    public ModelBullet modelBullet;
    public float attackInterval;
    public float moveSpeed;
    public float attackRange;

    public bool isAlive;

    public int _maxLife;
    public int _life;

    public int lowDamage;
    public int highDamage;

    private int defens;
    private string _prefabName;

	private string mUnitId;

    public void Init(string id, Vector3 pos)
    {
        initPosition = pos;

		TemplateMilitary temp = CSVManager.GetInstance().GetData<TemplateMilitary>(id);
		mUnitId = id;
        _prefabName = temp.prefab;
        lowDamage = temp.ATKMin;
        highDamage = temp.ATKMax;
        attackRange = temp.range;
        isAlive = true;
        _life = _maxLife = temp.life;
        attackInterval = temp.attackInterval;
        moveSpeed = temp.moveSpeed;

        defens = temp.defens;

        // A bulletID of "0" marks a unit without projectiles, and modelBullet then stays null.
        if (temp.bulletID != "0")
        {
            //子弹信息
            modelBullet = new ModelBullet();
            modelBullet.Init(temp.bulletID);
        }
    }

    // 预置物路径
    public string PrefabPath
    {
        get { return "Military/Prefab/" + _prefabName; }
    }

    public void GetAttack(int damage)
    {
        // Defense is subtracted first and every hit costs at least 1: a 5-damage hit on defense 8
        // removes 1 life.
        damage -= defens;
        if (damage < 1)
        {
            damage = 1;
        }
		
        _life -= damage;
        // Life is clamped at 0 and Die is raised before the GetAttack refresh; isAlive is not
        // checked here, so ModelCastle and ModelMilitary check it before calling.
        if (_life <= 0)
        {
            _life = 0;
            isAlive = false;
            Refresh(UnitEvents.Die, damage);
        }
		
		
		
        Refresh(UnitEvents.GetAttack, _life, _maxLife);


    }

	public void Repel(float distance, int direction)
	{
		Refresh(UnitEvents.Repel, distance, direction);
	}

	
	public void SubAttackSpeed(int percent, float time)
	{
		Refresh(UnitEvents.SubAttackSpeed, percent, time);
	}
	
	
	

	public void StopMove(float time)
	{
		Refresh(UnitEvents.StopMove, time);
	}
	
	
	public string UnitID
	{
		get
		{
			return mUnitId;
		}
	}
}
