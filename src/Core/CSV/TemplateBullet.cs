/*
 * One bullet row: prefab, speed, damage and the two kind-specific parameters.
 */
namespace Core.CSV
{
    public class TemplateBullet
    {
        public string id;
        public string prefab;
        public float speed;
        public int damage;
        public int param1;
        public float param2;
    }
}
