using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test saves under a folder of its own, and steps frames as the example does.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected const float Frame = 0.05f;

    protected SceneTest()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "naval-battle-test-" + Guid.NewGuid());
    }

    public void Dispose()
    {
        if (Directory.Exists(Application.persistentDataPath))
        {
            Directory.Delete(Application.persistentDataPath, true);
        }
    }

    protected static string SaveFile
    {
        get { return Path.Combine(Application.persistentDataPath, "save.json"); }
    }

    protected static PlayerData Data
    {
        get { return DataContainer.instance.playerData; }
    }

    /// <summary>
    /// Loads a battlefield and runs its first frame, in which GameManager starts it.
    /// </summary>
    protected static void StartBattlefield(BattleFieldType type)
    {
        Scenes.LoadBattlefield(type);
        Host.Step(Frame);
    }

    protected static void StartMission(int index)
    {
        Scenes.LoadMission(index);
        Host.Step(Frame);
    }

    protected static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Frame); i++)
        {
            Host.Step(Frame);
        }
    }

    /// <summary>
    /// The bots of the given team, the player's ship left out.
    /// </summary>
    protected static List<GameShip> Bots(ShipProps.AllyType team)
    {
        return GameManager.instance.allGameShips.Where(x => x.team == team && x != GameManager.instance.playerShip).ToList();
    }

    /// <summary>
    /// Stops every bot's AI, and its ship, where it is.
    /// </summary>
    protected static void Freeze()
    {
        foreach (var bot in GameManager.instance.allGameShips.Where(x => x.isAi))
        {
            bot.GetComponent<StatePatternEnemy>().enabled = false;
            bot.ShipController.Move(0f, 0f);
        }
    }
}
