using System.Linq;
using UnityEngine;

/// <summary>
/// A ship's stats: the base stats of its ShipProps and, for the player's ship, the bonuses of the
/// current crew setups.
/// </summary>
public class UnitStats : MonoBehaviour
{
    public float armor;
    public float speed;
    public float damageMachingun;
    public float damageTorpedo;
    public float reload;
    public float detectRadius;

    public float CurrentArmor;

    public void SetStats(string shipName, bool isBot)
    {
        ShipProps ship = DataContainer.instance.playerData.shipData.ships.First(x => x.shipName == shipName);
        armor = ship.armor;
        speed = ship.speed;
        damageMachingun = ship.damageMachingun;
        damageTorpedo = ship.damageTorpedo;
        reload = ship.reload;
        detectRadius = ship.detectRadius;

        if (!isBot)
        {
            foreach (var crewMember in DataContainer.instance.playerData.shipCrewData.shipCrewMembers)
            {
                foreach (var setUp in crewMember.setup.Where(x => x.current))
                {
                    foreach (var bonus in setUp.bonus)
                    {
                        AddBonus(bonus);
                    }
                }
            }
        }

        CurrentArmor = armor;
    }

    void AddBonus(CrewData.Bonus bonus)
    {
        switch (bonus.bonusType)
        {
            case CrewData.Bonus.BonusType.armor:
                armor += bonus.bonusValue;
                break;
            case CrewData.Bonus.BonusType.speed:
                speed += bonus.bonusValue;
                break;
            case CrewData.Bonus.BonusType.damageMachingun:
                damageMachingun += bonus.bonusValue;
                break;
            case CrewData.Bonus.BonusType.damageTorpedo:
                damageTorpedo += bonus.bonusValue;
                break;
            case CrewData.Bonus.BonusType.reload:
                reload += bonus.bonusValue;
                break;
            case CrewData.Bonus.BonusType.detectRadius:
                detectRadius += bonus.bonusValue;
                break;
            default:
                break;
        }
    }
}
