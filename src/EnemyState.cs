/// <summary>
/// The state switches that the patrol, chase and attack states share.
/// </summary>
public abstract class EnemyState : IEnemyState
{
    protected readonly StatePatternEnemy enemy;

    protected EnemyState(StatePatternEnemy enemy)
    {
        this.enemy = enemy;
    }

    public abstract void UpdateState();

    public void ToPatrolState()
    {
        enemy.currentState = enemy.patrolState;
    }

    public void ToChaseState(GameShip other)
    {
        enemy.chaseTarget = other;
        enemy.currentState = enemy.chaseState;
    }

    public void ToAttackState(GameShip other)
    {
        enemy.chaseTarget = other;
        enemy.currentState = enemy.attackState;
    }
}
