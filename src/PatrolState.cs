using System.Linq;
using UnityEngine;

/// <summary>
/// Goes through the waypoints in turn (a waiting bot holds still) until it sees a ship of the
/// other team, then chases the nearest.
/// </summary>
public class PatrolState : EnemyState
{
    /// <summary>
    /// A waypoint counts as reached this close.
    /// </summary>
    const float reachDistance = 30f;

    public PatrolState(StatePatternEnemy enemy) : base(enemy)
    {
    }

    public override void UpdateState()
    {
        GameShip seen = GameManager.instance.allGameShips.Where(x => x.team != enemy.ship.team && enemy.Sees(x))
            .OrderBy(enemy.Distance).FirstOrDefault();

        if (seen != null)
        {
            ToChaseState(seen);
            return;
        }

        if (enemy.wait || enemy.wayPoints.Count == 0)
        {
            enemy.ship.ShipController.Move(0f, 0f);
            return;
        }

        Transform wayPoint = enemy.wayPoints[enemy.nextWayPoint % enemy.wayPoints.Count];
        enemy.ship.ShipController.Steer(wayPoint.position, 1f);

        if (Vector3.Distance(wayPoint.position, enemy.transform.position) <= reachDistance)
        {
            enemy.nextWayPoint = (enemy.nextWayPoint + 1) % enemy.wayPoints.Count;
        }
    }
}
