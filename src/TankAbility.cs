/*
 * Lists tank abilities, with Normal first as the zero default.
 */
using UnityEngine;
using UnityEngine.UI;

public enum TankAbility
{
    Normal,
    Power,
    MovementSpeed,
    DoubleShoot,
    Shield,
    ShootingSpeed,
    Sideway,
    Triple,
    ShotGun
}
