using System;
using UnityEngine;

/// <summary>
/// The crew roles, each with the setups that can be bought; the current setup of each role gives
/// its bonuses to the player's ship.
/// </summary>
[CreateAssetMenu(fileName = "CrewData", menuName = "Data/CrewData")]
public class CrewData : ScriptableObject
{
    public ShipCrewMember[] shipCrewMembers;

    [Serializable]
    public class ShipCrewMember
    {
        public ShipCrewMemberType shipMemberType;
        public Sprite avatar;
        public SetUp[] setup;

        public enum ShipCrewMemberType
        {
            Captain,
            FirstOfficer,
            SecondOfficer
        }

        [Serializable]
        public class SetUp
        {
            public string memberName;
            public float price;
            public bool unlock;
            public bool current;
            public Bonus[] bonus;
        }
    }

    [Serializable]
    public class Bonus
    {
        public BonusType bonusType;
        public float bonusValue;

        /// <summary>
        /// The order of MenuManager.bonusIcons.
        /// </summary>
        public enum BonusType
        {
            armor,
            speed,
            damageMachingun,
            damageTorpedo,
            reload,
            detectRadius
        }
    }
}
