using UnityEngine;

/// <summary>
/// Marks where a ship spawns; only its transform is read.
/// </summary>
public class SpawnPoint : MonoBehaviour
{
}
