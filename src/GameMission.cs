/*
 * Scene component holding one mission's target units, team containers, an extra spawn point and
 * waypoints.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameMission : MonoBehaviour
{
    public List<GameUnit> targets;
    public Transform ourTeamContainer;
    public Transform enemyTEamContainer;
    public SpawnPoint additionalSpawnPoint;
    public List<Waypoint> waypoint;
}
