using UnityEngine;

/// <summary>
/// NoMove is 0, so a block whose type was never set does not swing. Platfrom.Update swings every
/// other value sideways; None is what BossManager gives its blocks (with no distance or speed).
/// </summary>
public enum BlockMoveType
{
    NoMove,
    None,
    MoveRight,
    MoveLeft,
}
