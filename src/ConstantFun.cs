/*
 * Id ranges of the config tables:
 * 10000-19999 rooms (TemplateRoom; 10000 is the core room), 20000-29999 defence towers and obstacles
 * (TemplateDefense), 30000-39999 missiles (TemplateMissile), 50000 diamonds and 60000 reinforcements
 * (shop items; 60001-60040 are per-level reinforcement flags), units from 10010001 (TemplateMilitary):
 * 10010001-10019999 attackers, 10020001 and up castle units, of which 10030001 and up are bosses.
 */
public static class ConstantFun
{
    public static bool IsCoreRoom(int id)
    {
        return id == (int)RoomIDs.BuildingBase;
    }

    public static bool IsDefenseRoom(int id)
    {
        return id >= 20000 && id < 30000;
    }

    public static bool IsMissile(int id)
    {
        return id >= 30000 && id < 40000;
    }

    public static bool IsMilitary(int id)
    {
        return id >= 10010001;
    }

    public static bool IsDefenseMilitary(int id)
    {
        return id >= 10020001;
    }

    public static bool IsBoss(int id)
    {
        return id >= 10030001;
    }
}
