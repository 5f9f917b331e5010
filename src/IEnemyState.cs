/*
 * Contract for enemy AI states: per-frame update, and transitions to patrol, chase or attack.
 */
using UnityEngine;

public interface IEnemyState {
    void UpdateState();

    void ToPatrolState();

    void ToChaseState(GameShip other);

    void ToAttackState(GameShip other);
}
