/*
 * Sets up a battle scene. Init reads the chosen battlefield type, sets team sizes from it, and
 * spawns the allied team and then the enemy team. It then hides the armor indicators and colliders
 * of ground buildings and shows a random greeting. The player's ship is the first allied ship.
 * Every bot is made AI-controlled, given the ground units' positions as waypoints, and added to
 * both allShips and the GameManager's list. CheckEnemies uses allShips later to declare a win.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class BattlefieldManager : MonoBehaviour
{
    /// <summary>
    /// Singleton reference, set in Awake, so Init has to run after Awake.
    /// </summary>
    public static BattlefieldManager instance;

    public BattleFieldType battlefieldType;
    public SpawnPoint[] allySpawnPoints;
    public SpawnPoint[] enemySpawnPoints;
    /// <summary>
    /// Holds the player and every bot spawned here; CheckEnemies scans this list.
    /// </summary>
    public List<GameShip> allShips;
    public List<GameObject> shipsPrefabs;

    /// <summary>
    /// Team sizes come from SetPlayersAmount and set how many spawn points each team uses.
    /// </summary>
    private int _allyAmount;
    private int _enemyAmount;

    public void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The allied team has to spawn first, because the enemy pass and InitBot both read
    /// GameManager.instance.playerShip.
    /// </summary>
    public void Init()
    {
        SetSettings();
        SetPlayersAmount();
        SpawnPlayers(ShipProps.AllyType.OurTeam);
        SpawnPlayers(ShipProps.AllyType.EnemyTeam);
        SetBuildingsIndicators();

        string helperText;

        // The integer Range excludes its upper bound, so it returns 0, 1 or 2; default handles 2.
        switch (Random.Range(0, 3))
        {
            case 0:
                helperText = "Get ready for battle!";
                break;
            case 1:
                helperText = "Time to test your steel!";
                break;
            default:
                helperText = "Bursting for some action?";
                break;
        }

        GuiManager.instance.SetHelper(helperText);
    }

    /// <summary>
    /// Hides the armor indicator of every ground building in the scene and disables its collider.
    /// </summary>
    private void SetBuildingsIndicators()
    {
        var buildings = FindObjectsOfType<GameGroundBuilding>();

        foreach (var building in buildings)
        {
            Debug.Log("aaaaaaa");
            if (building.armorIndicator != null)
            {
                building.armorIndicator.gameObject.SetActive(false);
                Debug.Log("bbbbb");
            }

            if (building.GetComponent<Collider>() != null)
            {
                building.GetComponent<Collider>().enabled = false;
            }
        }
    }

    private void SetSettings()
    {
        battlefieldType = DataContainer.instance.playerData.currentBattlefieldType;
    }

    /// <summary>
    /// Maps battlefield type to team sizes; Four gives 1 ally against 15 enemies. An unmatched type
    /// keeps the previous counts, which start at zero.
    /// </summary>
    private void SetPlayersAmount()
    {
        switch (battlefieldType)
        {
            case BattleFieldType.One:
                _allyAmount = 4;
                _enemyAmount = 4;
                break;
            case BattleFieldType.Two:
                _allyAmount = 8;
                _enemyAmount = 8;
                break;
            case BattleFieldType.Three:
                _allyAmount = 12;
                _enemyAmount = 12;
                break;
            case BattleFieldType.Four:
                _allyAmount = 1;
                _enemyAmount = 15;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Each team's spawn point array needs at least as many entries as that team's count. For
    /// example, type Three needs 12 in each array.
    /// </summary>
    private void SpawnPlayers(ShipProps.AllyType whoSpawn)
    {
        GameObject currentShip = null;

        switch (whoSpawn)
        {
            case ShipProps.AllyType.OurTeam:
            {
                for (int i = 0; i < _allyAmount; i++)
                {
                    // Index 0 is the player's ship: it gets the camera, player stats and the
                    // left-team info panel.
                    if (i == 0)
                    {
                        // First throws if no prefab's shipName matches the player's current ship.
                        currentShip = Instantiate(
                            shipsPrefabs.First(x => x.GetComponent<GameShip>().shipName == DataContainer.instance.playerData.currentPlayerShip.shipName), 
                            allySpawnPoints[i].transform.position,
                            Quaternion.identity);
                        GameManager.instance.SetCamera(currentShip);
                        GameManager.instance.playerShip = currentShip.GetComponent<GameShip>();
                        allShips.Add(GameManager.instance.playerShip);
                        GameManager.instance.allGameShips.Add(GameManager.instance.playerShip);

                        GameManager.instance.playerShip.UnitStats.SetStats(GameManager.instance.playerShip.shipName,
                            false);
                        GameManager.instance.playerShip.ingameTankInfo =
                            Instantiate(GuiManager.instance.ingameTankInfoLeft,
                                GuiManager.instance.leftTeamContainer);
                        GameManager.instance.playerShip.ingameTankInfo.Init(GameManager.instance.playerShip
                            .UnitStats.CurrentArmor);
                        GameManager.instance.playerShip.ArmorIndicator.Init(GameManager.instance.playerShip
                            .UnitStats.CurrentArmor, Color.green);
                        // Skips the bot setup below, so the player's ship is never made
                        // AI-controlled.
                        continue;
                    }

                    currentShip = Instantiate(GetRandomShip(), allySpawnPoints[i].transform.position,
                        Quaternion.identity);
                    InitBot(currentShip.GetComponent<GameShip>(), ShipProps.AllyType.OurTeam);
                    // Clears any motion the Rigidbody may pick up at spawn.
                    currentShip.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    currentShip.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                }
            }
                break;
            case ShipProps.AllyType.EnemyTeam:
            {
                for (int i = 0; i < _enemyAmount; i++)
                {
                    currentShip = Instantiate(GetRandomShip(), enemySpawnPoints[i].transform.position,
                        Quaternion.identity);
                    InitBot(currentShip.GetComponent<GameShip>(), ShipProps.AllyType.EnemyTeam);
                    currentShip.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    currentShip.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                }
            }
                break;
            default:
                break;
        }
        
        // Runs after each team's pass and resets the player's avatar to the sprite of the matching
        // ship entry.
        GameManager.instance.playerShip.ingameTankInfo.avatar.sprite = DataContainer.instance.playerData.shipData.ships.First(x => x.shipName == GameManager.instance.playerShip.shipName).tankSprite;
    }

    /// <summary>
    /// Turns a spawned ship into an AI bot of the given team and builds its GUI panel and armor
    /// indicator.
    /// </summary>
    private void InitBot(GameShip bot, ShipProps.AllyType botTeam)
    {
        // Adds the AI state component only if the prefab lacks one, so there is never a duplicate.
        if (bot.GetComponent<StatePatternEnemy>() == null)
        {
            bot.gameObject.AddComponent<StatePatternEnemy>();
        }

        bot.isAi = true;
        bot.team = botTeam;

        bot.gameObject.GetComponent<StatePatternEnemy>().wayPoints = GetWaypoints();
        bot.gameObject.GetComponent<StatePatternEnemy>().stoppingDistance = 400f;
        bot.ShipController.controlledByInput = false;

        allShips.Add(bot);
        // Green marks allies and red marks enemies. The same rule picks the left or right panel
        // prefab and container.
        bot.ArmorIndicator.indicator.color = botTeam == ShipProps.AllyType.OurTeam ? Color.green : Color.red;
        bot.UnitStats.SetStats(GameManager.instance.playerShip.shipName, true);
        bot.ingameTankInfo = Instantiate(
            botTeam == ShipProps.AllyType.OurTeam
                ? GuiManager.instance.ingameTankInfoLeft
                : GuiManager.instance.ingameTankInfoRight,
            botTeam == ShipProps.AllyType.OurTeam ? GuiManager.instance.leftTeamContainer 
                : GuiManager.instance.rightTeamContainer);
        bot.ingameTankInfo.Init(bot.UnitStats.CurrentArmor);
        bot.ArmorIndicator.Init(bot.UnitStats.CurrentArmor,
            botTeam == ShipProps.AllyType.OurTeam ? Color.green : Color.red);
        // sliderColor index 0 is used for allies and index 2 for enemies.
        bot.ingameTankInfo.indicator.color = botTeam == ShipProps.AllyType.OurTeam ? bot.ingameTankInfo.sliderColor[0] : bot.ingameTankInfo.sliderColor[2];
        bot.GetComponent<Rigidbody>().velocity = Vector3.zero;
        bot.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        bot.GetComponent<Rigidbody>().angularDrag = 0.1f;

        GameManager.instance.allGameShips.Add(bot);

        // Uses the avatar of the ship entry named like the bot, or the first entry if none
        // matches.
        if (DataContainer.instance.playerData.shipData.ships.Any(x => x.shipName == bot.shipName))
        {
            var ship = DataContainer.instance.playerData.shipData.ships.First(x =>
                x.shipName == bot.shipName);
            bot.ingameTankInfo.avatar.sprite = ship.tankSprite;
        }
        else
        {
            bot.ingameTankInfo.avatar.sprite =
                DataContainer.instance.playerData.shipData.ships[0].tankSprite;
        }
    }

    /// <summary>
    /// Builds a new list from the transforms of all ground units in the scene on each call, one per
    /// bot.
    /// </summary>
    private List<Transform> GetWaypoints()
    {
        var groundUnits = FindObjectsOfType<GameGroundUnit>().ToList();
        var waypoints = new List<Transform>();
        
        foreach (var unit in groundUnits)
        {
            waypoints.Add(unit.transform);
        }

        return waypoints;
    }
    
    /// <summary>
    /// Picks a prefab uniformly; the integer Range excludes Count, so the list must not be empty.
    /// </summary>
    private GameObject GetRandomShip()
    {
        return shipsPrefabs[Random.Range(0, shipsPrefabs.Count)];
    }

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Declares a win once no ship outside the player's team is still alive.
    /// </summary>
    public void CheckEnemies()
    {
        var allEnemies = allShips.Where(x =>
                x.team != GameManager.instance.playerShip.team &&
                !x.IsDestroy)
            .ToList();

        if (allEnemies.Count <= 0)
        {
            GameManager.instance.Win();
        }
    }
}
