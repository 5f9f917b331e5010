/*
 * Asset holding the player's gold, links to the other data assets, and the current mission, ally,
 * ship, game mode and battlefield type.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PlayerData", menuName = "Data/PlayerData")]
public class PlayerData : ScriptableObject
{
    public float gold;

    [Header("Data")]
    public UpgradeData upgradeData;
    public CrewData shipCrewData;
    public ShipData shipData;
    public MissionData missionData;
    public ShopItems shopItems;

    public int currentMission;

    public ShipProps.AllyType currentPlayerAlly;
    public ShipProps currentPlayerShip;

    public GameMode currentGameMode;
    public BattleFieldType currentBattlefieldType;

}
