using UnityEngine;

/// <summary>
/// Marks a point of a mission's route; only its transform is read.
/// </summary>
public class Waypoint : MonoBehaviour
{
}
