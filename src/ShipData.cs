/*
 * Asset listing the properties of each ship.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ShipData", menuName = "Data/ShipData")]
public class ShipData : ScriptableObject
{
    public ShipProps[] ships;
}
