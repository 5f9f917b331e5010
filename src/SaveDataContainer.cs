using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Loads and saves the player's progress (gold, mission unlocks, ships, crew) as JSON under
/// Application.persistentDataPath.
/// </summary>
[CreateAssetMenu(fileName = "SaveDataContainer", menuName = "Data/SaveDataContainer")]
public class SaveDataContainer : ScriptableObject
{
    public string fileName = "save.json";

    [Serializable]
    public class SaveGame
    {
        public float gold;
        public MissionSave[] missions;
        public ShipSave[] ships;
        /// <summary>
        /// One entry per crew setup, role after role.
        /// </summary>
        public bool[] crewUnlock;
        public bool[] crewCurrent;
    }

    string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, fileName); }
    }

    /// <summary>
    /// Loads the saved game into the player data; with no save yet the data stays as it is.
    /// </summary>
    public void Init()
    {
        if (!File.Exists(FilePath))
        {
            return;
        }

        PlayerData playerData = DataContainer.instance.playerData;
        SaveGame save = JsonUtility.FromJson<SaveGame>(File.ReadAllText(FilePath));
        playerData.gold = save.gold;

        for (int i = 0; i < Math.Min(save.missions.Length, playerData.missionData.missions.Length); i++)
        {
            playerData.missionData.missions[i].Unlock = save.missions[i].unlock;
        }

        ShipProps[] ships = playerData.shipData.ships;
        foreach (var shipSave in save.ships)
        {
            int index = Array.FindIndex(ships, x => x.shipName == shipSave.ship.shipName);
            if (index >= 0)
            {
                // Sprites are not saved: the ship keeps its own.
                shipSave.ship.tankSprite = ships[index].tankSprite;
                ships[index] = shipSave.ship;
            }
        }

        CrewData.ShipCrewMember.SetUp[] setUps = CrewSetUps(playerData);
        for (int i = 0; i < Math.Min(save.crewUnlock.Length, setUps.Length); i++)
        {
            setUps[i].unlock = save.crewUnlock[i];
            setUps[i].current = save.crewCurrent[i];
        }
    }

    public void Save()
    {
        PlayerData playerData = DataContainer.instance.playerData;
        CrewData.ShipCrewMember.SetUp[] setUps = CrewSetUps(playerData);
        var save = new SaveGame
        {
            gold = playerData.gold,
            missions = playerData.missionData.missions.Select(x => new MissionSave { unlock = x.Unlock }).ToArray(),
            ships = playerData.shipData.ships.Select(x => new ShipSave { ship = x }).ToArray(),
            crewUnlock = setUps.Select(x => x.unlock).ToArray(),
            crewCurrent = setUps.Select(x => x.current).ToArray()
        };

        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, JsonUtility.ToJson(save));
    }

    static CrewData.ShipCrewMember.SetUp[] CrewSetUps(PlayerData playerData)
    {
        return playerData.shipCrewData.shipCrewMembers.SelectMany(x => x.setup).ToArray();
    }
}
