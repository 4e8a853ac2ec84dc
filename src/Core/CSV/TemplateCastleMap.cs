/*
 * One castle map row: buildings with their grid points, the attacker's inventory, star and win rewards,
 * goals, countdown and the unit the map unlocks.
 */
namespace Core.CSV
{
    public class TemplateCastleMap
    {
        public string id;
        public string buildingId;
        public string gridX;
        public string gridY;
        public string inventory;
        public string reward1;
        public string reward2;
        public string reward3;
        public string winReward;
        public string target1;
        public string target2;
        public string target3;
        public int countdown;
        public string unlock;
    }
}
