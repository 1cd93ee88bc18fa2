/// <summary>
/// Where a monster lives; Legend ones show on every map.
/// </summary>
public enum MonsterSection {
    Forest,
    Mountain,
    Legend
}
