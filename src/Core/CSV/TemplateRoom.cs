/*
 * One room row: prefab, defense and the lives of its blocks by level.
 */
namespace Core.CSV
{
    public class TemplateRoom
    {
        public string id;
        public string name;
        public string prefabName;
        public int defens;
        public string coreLife;
        public string leftLife;
        public string rightLife;
        public string ceilingLife;
        public string floorLife;
    }
}
