using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The crew panel of the menu: each role's label shows the name of its current setup.
/// </summary>
public class UpgradeMaster : MonoBehaviour
{
    /// <summary>
    /// One label per CrewData.ShipCrewMember.ShipCrewMemberType, in its order.
    /// </summary>
    public Text[] memberNames;

    void Start()
    {
        UpdateMembersInfo();
    }

    public void UpdateMembersInfo()
    {
        foreach (var crewMember in DataContainer.instance.playerData.shipCrewData.shipCrewMembers)
        {
            var current = crewMember.setup.FirstOrDefault(x => x.current);
            memberNames[(int)crewMember.shipMemberType].text = current == null ? string.Empty : current.memberName;
        }
    }
}
