/// <summary>
/// Zones that are unlocked during the game.
/// </summary>
public enum ZONE_TYPE {CAVE}
