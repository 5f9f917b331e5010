using UnityEngine;

/// <summary>
/// Holds still, turns to the target and fires once it faces it; a target that moves off is chased
/// again, a lost one ends the attack.
/// </summary>
public class AttackState : EnemyState
{
    /// <summary>
    /// Degrees off the target's bearing at which the bot fires.
    /// </summary>
    const float aimAngle = 10f;

    public AttackState(StatePatternEnemy enemy) : base(enemy)
    {
    }

    public override void UpdateState()
    {
        if (!enemy.Sees(enemy.chaseTarget))
        {
            ToPatrolState();
        }
        else if (enemy.Distance(enemy.chaseTarget) > enemy.stoppingDistance)
        {
            ToChaseState(enemy.chaseTarget);
        }
        else if (Mathf.Abs(enemy.ship.ShipController.Steer(enemy.chaseTarget.transform.position, 0f)) < aimAngle)
        {
            enemy.ship.FireTorpedo();
            enemy.ship.FireMachingun();
        }
    }
}
