/*
 * Holds a bullet's prefab, speed, damage and two extra parameters read from TemplateBullet by id.
 */
using UnityEngine;
using Core.MVC;
using Core.CSV;

public class ModelBullet : Model
{
    private string _prefabName;
    public float speed;
    public int damage;

	public int param1;
	public float param2;

    public string PrefabPath
    {
        get
        {
            return "Bullet/Prefab/" + _prefabName;
        }
    }

    public void Init(string id)
    {
        var tmp = CSVManager.GetInstance().GetData<TemplateBullet>(id);
		// With no row, the fields keep their defaults and PrefabPath yields just the folder
		// prefix.
		if(tmp == null) {
			return;
		}
        _prefabName = tmp.prefab;
        speed = tmp.speed;
        damage = tmp.damage;
		param1 = tmp.param1;
		param2 = tmp.param2;
    }
}
