using System;
using UnityEngine;

/// <summary>
/// One ship of ShipData: its name, its avatar and the base stats that UnitStats reads.
/// </summary>
[Serializable]
public class ShipProps
{
    public string shipName;
    public Sprite tankSprite;

    [Header("Stats")]
    public float armor;
    public float speed;
    public float damageMachingun;
    public float damageTorpedo;
    /// <summary>
    /// Seconds each weapon waits between shots.
    /// </summary>
    public float reload;
    public float detectRadius;

    /// <summary>
    /// OurTeam comes first, so a ship is on the player's team until it is set otherwise.
    /// </summary>
    public enum AllyType
    {
        OurTeam,
        EnemyTeam
    }
}
