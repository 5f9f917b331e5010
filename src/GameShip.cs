using System.Linq;
using UnityEngine;

/// <summary>
/// A ship in battle, the player's or a bot: it takes damage, dies and fires its torpedo launcher
/// and machine gun, each after its reload time.
/// </summary>
public class GameShip : GameUnit
{
    public string shipName;
    public bool isAi;
    public IngameTankInfo ingameTankInfo;

    [Header("Weapons")]
    public Torpedo torpedo;
    public GameObject destroydEffect;

    float _torpedoReady;
    float _machingunReady;

    public ArmorIndicator ArmorIndicator
    {
        get { return GetComponentInChildren<ArmorIndicator>(); }
    }

    public UnitStats UnitStats
    {
        get { return GetComponent<UnitStats>(); }
    }

    public ShipController ShipController
    {
        get { return GetComponent<ShipController>(); }
    }

    public override void TakeDamage(float damage)
    {
        if (IsDestroy)
        {
            return;
        }

        UnitStats.CurrentArmor -= damage;
        ArmorIndicator.Value = UnitStats.CurrentArmor;
        ingameTankInfo.Value = UnitStats.CurrentArmor;

        if (UnitStats.CurrentArmor <= 0)
        {
            Death();
        }
    }

    /// <summary>
    /// The ship leaves the battle, then its mode is told: the player's ship loses it, an enemy
    /// counts in the mission or the battlefield.
    /// </summary>
    public override void Death()
    {
        base.Death();
        Instantiate(destroydEffect, transform.position, transform.rotation);
        GameManager.instance.exlosionSnd.Play();
        gameObject.SetActive(false);

        if (this == GameManager.instance.playerShip)
        {
            GameManager.instance.Lose();
        }
        else if (team != GameManager.instance.playerShip.team)
        {
            if (MissionManager.instance != null)
            {
                MissionManager.instance.EnemyShipDestroyed(this);
            }

            if (BattlefieldManager.instance != null)
            {
                BattlefieldManager.instance.CheckEnemies();
            }
        }
    }

    /// <summary>
    /// Launches a torpedo ahead of the ship, along its course.
    /// </summary>
    public void FireTorpedo()
    {
        if (Time.time < _torpedoReady)
        {
            return;
        }

        _torpedoReady = Time.time + UnitStats.reload;
        Torpedo launched = Instantiate(torpedo, transform.position + transform.forward * 15f, transform.rotation);
        launched.Init(UnitStats.damageTorpedo, this);
        Fire(ResourcesData.Instance.fireTorpedoSoundClip, ResourcesData.Instance.torpedoFire);
    }

    /// <summary>
    /// Hits the nearest unit of the other team within the detect radius, if there is one.
    /// </summary>
    public void FireMachingun()
    {
        if (Time.time < _machingunReady)
        {
            return;
        }

        _machingunReady = Time.time + UnitStats.reload;
        Fire(ResourcesData.Instance.fireMachingunSoundClip, ResourcesData.Instance.machingunFire);

        GameUnit target = FindObjectsOfType<GameUnit>().Where(CanHit)
            .OrderBy(x => Vector3.Distance(x.transform.position, transform.position)).FirstOrDefault();

        if (target != null)
        {
            target.TakeDamage(UnitStats.damageMachingun);
        }
    }

    /// <summary>
    /// Units whose collider is off or a trigger cannot be hit.
    /// </summary>
    bool CanHit(GameUnit unit)
    {
        Collider body = unit.GetComponent<Collider>();

        return unit.team != team && !unit.IsDestroy && body != null && body.enabled && !body.isTrigger
            && Vector3.Distance(unit.transform.position, transform.position) <= UnitStats.detectRadius;
    }

    void Fire(AudioClip sound, GameObject effect)
    {
        AudioSource.PlayClipAtPoint(sound, transform.position);
        Destroy(Instantiate(effect, transform.position, transform.rotation), 1f);
    }
}
