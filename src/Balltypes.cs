using UnityEngine;

/// <summary>
/// Simple balls deal the fixed simplePower; Normal balls deal currentPower, which upgrades and
/// power-ups change. Normal is 0, so an unset ball reads as Normal.
/// </summary>
public enum Balltypes
{
    Normal,
    Simple,
}
