using UnityEngine;

/// <summary>
/// Anything in a battle that belongs to a team and can be destroyed.
/// </summary>
public class GameUnit : MonoBehaviour
{
    public ShipProps.AllyType team;

    public bool IsDestroy { get; private set; }

    /// <summary>
    /// A unit that takes no damage, such as a checkpoint, keeps this.
    /// </summary>
    public virtual void TakeDamage(float damage)
    {
    }

    public virtual void Death()
    {
        IsDestroy = true;
    }
}
