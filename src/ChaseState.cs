/// <summary>
/// Closes on the target to the stopping distance, then attacks; a lost target ends the chase.
/// </summary>
public class ChaseState : EnemyState
{
    public ChaseState(StatePatternEnemy enemy) : base(enemy)
    {
    }

    public override void UpdateState()
    {
        if (!enemy.Sees(enemy.chaseTarget))
        {
            ToPatrolState();
        }
        else if (enemy.Distance(enemy.chaseTarget) <= enemy.stoppingDistance)
        {
            ToAttackState(enemy.chaseTarget);
        }
        else
        {
            enemy.ship.ShipController.Steer(enemy.chaseTarget.transform.position, 1f);
        }
    }
}
