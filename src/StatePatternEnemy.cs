using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bot's AI: each frame it runs its current IEnemyState, which drives the ship through its
/// ShipController and weapons.
/// </summary>
public class StatePatternEnemy : MonoBehaviour
{
    public List<Transform> wayPoints = new List<Transform>();
    public float stoppingDistance = 150f;
    /// <summary>
    /// A waiting bot holds its place until it sees a ship of the other team.
    /// </summary>
    public bool wait;

    public IEnemyState currentState;
    public GameShip chaseTarget;

    internal int nextWayPoint;
    internal GameShip ship;
    internal PatrolState patrolState;
    internal ChaseState chaseState;
    internal AttackState attackState;

    void Awake()
    {
        ship = GetComponent<GameShip>();
        patrolState = new PatrolState(this);
        chaseState = new ChaseState(this);
        attackState = new AttackState(this);
        currentState = patrolState;
    }

    void Update()
    {
        currentState.UpdateState();
    }

    internal float Distance(GameShip other)
    {
        return Vector3.Distance(other.transform.position, transform.position);
    }

    /// <summary>
    /// A ship is seen while it is in the battle and within the detect radius.
    /// </summary>
    internal bool Sees(GameShip other)
    {
        return other != null && !other.IsDestroy && other.gameObject.activeInHierarchy
            && Distance(other) <= ship.UnitStats.detectRadius;
    }
}
