using UnityEngine;

/// <summary>
/// A checkpoint: the player's ship entering its trigger checks it in the mission. Battlefield bots
/// patrol between them.
/// </summary>
public class GameGroundUnit : GameUnit
{
    public SphereCollider sphereCollider;

    void Awake()
    {
        sphereCollider = GetComponent<SphereCollider>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (MissionManager.instance != null && other.GetComponentInParent<GameShip>() == GameManager.instance.playerShip)
        {
            MissionManager.instance.CheckPoint(this);
        }
    }
}
