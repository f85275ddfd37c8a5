/// <summary>
/// Seven enemy kinds: three ground, two air, BOOM and SHIP.
/// </summary>
public enum EnemyType
{
    NORMAL_ON_GROUND,
    BIG_ON_GROUND,
    MELEE_ON_GROUND,
    BOOM,
    NORMAL_ON_AIR,
    BIG_ON_AIR,
    SHIP
}
