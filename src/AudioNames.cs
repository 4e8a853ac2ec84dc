/// <summary>
/// Groups audio clip names as compile-time string constants in a struct with no instance state;
/// FALL, ATTACK and DIE start with an underscore, while the other constants are complete names.
/// </summary>
public struct AudioNames
{
    public const string GAME_VICTORY = "battle_win";

    public const string GAME_LOSE = "battle_lose";

    public const string FALL = "_drop";

    public const string ATTACK = "_attack_01";

    public const string DIE = "_death";

    public const string TOWER_FIRE = "tower_fire_02_with_fall";

    public const string TOWER_BULLET_HIT = "tower_hit_01";

    public const string COIN_BEROB = "steal_coins_01";

    public const string CRYSTAL_BEROB = "steal_crystal_01";

    public const string BUILDING_DESTORY = "building_destroyed_01";

    public const string MISSILE_DROP = "apple_drop";

    public const string MISSILE_EXPLODE = "apple_bomb";

}
