/*
 * One unit row: prefab, icon, combat values and the level that unlocks it.
 */
namespace Core.CSV
{
    public class TemplateMilitary
    {
        public string id;
        public string name;
        public string prefab;
        public string icon;
        public string discription;
        public int life;
        public int ATKMin;
        public int ATKMax;
        public int defens;
        public float attackInterval;
        public float moveSpeed;
        public float range;
        public string bulletID;
        public int unlock;
    }
}
