/*
 * One missile row: prefab, icon, kind (MissileType), damage and the area it hits.
 */
namespace Core.CSV
{
    public class TemplateMissile
    {
        public string id;
        public string name;
        public string prefab;
        public string icon;
        public int type;
        public int ATK;
        public int width;
        public int height;
        public int radius;
        public float param;
    }
}
