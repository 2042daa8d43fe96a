using System;

/// <summary>
/// Which kinds of unit an attack can hit; tested with &amp;.
/// </summary>
[Flags]
public enum AttackTargetType
{
    ToGround = 1,
    ToSky = 2,
    ToBuilding = 4
}
