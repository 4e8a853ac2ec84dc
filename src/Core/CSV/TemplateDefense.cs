/*
 * One defence tower row: a room with the tower's attack data.
 */
namespace Core.CSV
{
    public class TemplateDefense : TemplateRoom
    {
        public float attackInterval;
        public float seekRadius;
        public int height;
        public int shape;
        public string bulletID;
    }
}
