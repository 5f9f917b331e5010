using UnityEngine;

/// <summary>
/// A port building: a ground building that missions list as a target.
/// </summary>
public class GamePortBuildings : GameGroundBuilding
{
}
