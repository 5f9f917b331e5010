/*
 * Runs one mission as a singleton. Init picks the scene GameMission by the saved mission index,
 * subscribes win-condition handlers for the mission type, spawns the player ship, sets up AI ships
 * on both teams and sets up ground targets. Gameplay code reports kills and reached points through
 * EnemyShipDestroyed, EnemyDefenceDestroyed and CheckPoint, which raise events only when a handler
 * is subscribed. The handlers remove the target from the mission's target list, increase
 * TaskActionQuantity and call Win once it reaches TaskActionRequired. Waves missions keep later
 * enemy waves hidden and reveal them at fixed kill counts. Update runs the countdown for timed
 * missions and points an arrow at the first remaining target.
 */
using System;

using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Random = System.Random;
using System.Linq;

public class MissionManager : MonoBehaviour
    {
    /// <summary>
    /// Assigned in Awake without any check, so if several instances exist, the last one to wake is
    /// the one used.
    /// </summary>
    public static MissionManager instance;

    public Mission           currentMission;
    public GameMission[]     gameMissions;
    public Transform         arrow;
    public GameMission       currentGameMission;
    public Text              pauseText;
    public Transform         playerSpawnPoint;

    #region Task options

    /// <summary>
    /// Number of completed actions. Only the event handlers increase it, and nothing shown resets
    /// it, so its count lasts for the life of this component.
    /// </summary>
    int taskActionQuantity;
    /// <summary>
    /// Copied from the mission data in SetupTaskSettings; reaching it triggers a win.
    /// </summary>
    int _taskActionRequired;

    public int TaskActionQuantity
        {
        get { return taskActionQuantity; }
        private set { taskActionQuantity = value; }
        }

    public int TaskActionRequired
        {
        get { return _taskActionRequired; }
        private set { _taskActionRequired = value; }
        }

    List<IngameTankInfo> ingameTankInfoToDelete;

    int targetsAmount;
    /// <summary>
    /// Number of waves in a Waves mission, set per mission index in SpawnBots and used there as a
    /// divisor.
    /// </summary>
    int waveAmount;
    int waveCount;

    #endregion

    #region Timer setup

    /// <summary>
    /// Seconds left in a KillThemAllInTime mission; 180 shows as 03:00 through FormatTime.
    /// </summary>
    float _timer = 180;
    public Text timerLabel;

    #endregion

    void Awake()
        {
        instance = this;
        }

    void Start()
        {

        }

    /// <summary>
    /// If no current ship is stored, or its name is empty, the ship named "Kamchatka" becomes the
    /// current ship. The matching prefab is then found by GameShip name; First throws if none
    /// matches.
    /// </summary>
    void PlayerSpawn()
        {
        if (DataContainer.instance.playerData.currentPlayerShip == null || DataContainer.instance.playerData.currentPlayerShip.shipName == string.Empty)
            {
            DataContainer.instance.playerData.currentPlayerShip = DataContainer.instance.playerData.shipData.ships.First(x => x.shipName == "Kamchatka");
            }

        var ourTeamTransform = Instantiate(GameManager.instance.shipsPrefabs.First(x => x.GetComponent<GameShip>().shipName == DataContainer.instance.playerData.currentPlayerShip.shipName));

        // A mission's own spawn point, when set, overrides the shared playerSpawnPoint.
        if (currentGameMission.additionalSpawnPoint == null)
            {
            ourTeamTransform.transform.position = playerSpawnPoint.transform.position;
            ourTeamTransform.transform.rotation = playerSpawnPoint.transform.rotation;
            }
        else
            {
            ourTeamTransform.transform.position = currentGameMission.additionalSpawnPoint.transform.position;
            ourTeamTransform.transform.rotation = currentGameMission.additionalSpawnPoint.transform.rotation;
            }

        GameManager.instance.playerShip = ourTeamTransform.GetComponent<GameShip>();
        GameManager.instance.playerShip.team = ShipProps.AllyType.OurTeam;
        GameManager.instance.playerShip.ArmorIndicator.indicator.color = Color.green;

        GameManager.instance.allGameShips.Add(GameManager.instance.playerShip);

        //set ship stats
        GameManager.instance.playerShip.UnitStats.SetStats(GameManager.instance.playerShip.shipName, false);

        // The player's info panel goes into the left container, alongside allied bots. Both Init
        // calls use CurrentArmor, so they must stay after SetStats.
        GameManager.instance.playerShip.ingameTankInfo = Instantiate(GuiManager.instance.ingameTankInfoLeft, GuiManager.instance.leftTeamContainer);

        GameManager.instance.playerShip.ingameTankInfo.Init(GameManager.instance.playerShip.UnitStats.CurrentArmor);

        GameManager.instance.playerShip.ingameTankInfo.avatar.sprite = DataContainer.instance.playerData.shipData.ships.First(x => x.shipName == GameManager.instance.playerShip.shipName).tankSprite;

        GameManager.instance.playerShip.ArmorIndicator.Init(GameManager.instance.playerShip.UnitStats.CurrentArmor, Color.green);
        }

    /// <summary>
    /// For missions 8, 11, 16, 17, 22, 24, 26 and 27, sets wait on the enemy controller; for any
    /// other mission the flag is left as it is.
    /// </summary>
    void SetWaitingBots(StatePatternEnemy stateController)
        {
        switch (DataContainer.instance.playerData.currentMission)
            {
            case 8:
                stateController.wait = true;
                break;
            case 11:
                stateController.wait = true;
                break;
            case 16:
                stateController.wait = true;
                break;
            case 17:
                stateController.wait = true;
                break;
            case 22:
                stateController.wait = true;
                break;
            case 24:
                stateController.wait = true;
                break;
            case 26:
                stateController.wait = true;
                break;
            case 27:
                stateController.wait = true;
                break;
            default:
                break;
            }
        }

    /// <summary>
    /// Only targets[0] is tracked. Destroyed targets are removed from the list, so the arrow moves
    /// on to the next one; with no targets left it keeps its last rotation.
    /// </summary>
    void ArrowControl()
        {
        if (currentGameMission != null && currentGameMission.targets.Count > 0)
            {
            arrow.transform.LookAt(currentGameMission.targets[0].transform.position);
            }
        }

    public void Init()
        {
        // One index selects both the scene GameMission and the Mission data entry, so both arrays
        // must be in the same order.
        currentGameMission = gameMissions[DataContainer.instance.playerData.currentMission];
        currentGameMission.gameObject.SetActive(true);
        arrow.gameObject.SetActive(true);

        // The order matters. SetupTaskSettings sets currentMission, which SpawnBots reads.
        // PlayerSpawn sets playerShip, which SpawnBots and SetCamera both use.
        SetupTaskSettings();
        PlayerSpawn();
        SpawnBots();
        GameManager.instance.SetCamera(GameManager.instance.playerShip.gameObject);
        SetGroundUnits();

        pauseText.gameObject.SetActive(true);
        pauseText.text = DataContainer.instance.playerData.missionData.missions[DataContainer.instance.playerData.currentMission].description;

        GuiManager.instance.SetHelper(DataContainer.instance.playerData.missionData.missions[DataContainer.instance.playerData.currentMission].description);
        }

    /// <summary>
    /// Every child of the enemy container becomes an AI enemy whose waypoint is the player's
    /// transform, and every child of our container becomes an AI ally sent to the first target.
    /// Each bot gets stats, an armor bar and an info panel. Both need PlayerSpawn to have run
    /// first.
    /// </summary>
    public void SpawnBots()
        {
        foreach (Transform mechaChild in currentGameMission.enemyTEamContainer)
            {
            if (mechaChild.GetComponent<StatePatternEnemy>() == null)
                {
                // A controller added here gets a fresh list before the player's transform is added
                // to it.
                mechaChild.gameObject.AddComponent<StatePatternEnemy>();
                mechaChild.gameObject.GetComponent<StatePatternEnemy>().wayPoints = new List<Transform>();
                }

            mechaChild.gameObject.GetComponent<GameShip>().isAi = true;
            mechaChild.gameObject.GetComponent<GameShip>().team = ShipProps.AllyType.EnemyTeam;
            mechaChild.gameObject.GetComponent<StatePatternEnemy>().wayPoints.Add(GameManager.instance.playerShip.transform);
            mechaChild.GetComponent<GameShip>().ShipController.controlledByInput = false;
            GameManager.instance.allGameShips.Add(mechaChild.gameObject.GetComponent<GameShip>());
            // Bots of both teams get their stats from the player's ship name with the flag set to
            // true, not from their own ship name.
            mechaChild.GetComponent<GameShip>().UnitStats.SetStats(GameManager.instance.playerShip.shipName, true);


            mechaChild.GetComponent<GameShip>().ArmorIndicator.Init(mechaChild.GetComponent<GameShip>().UnitStats.CurrentArmor, Color.red);

            mechaChild.GetComponent<GameShip>().ingameTankInfo = Instantiate(GuiManager.instance.ingameTankInfoRight, GuiManager.instance.rightTeamContainer);
            mechaChild.GetComponent<GameShip>().ingameTankInfo.Init(mechaChild.GetComponent<GameShip>().UnitStats.CurrentArmor);

            mechaChild.GetComponent<GameShip>().ingameTankInfo.indicator.color = Color.red;

            // If a bot's ship name is not in the ship data, its panel shows the first ship's
            // sprite instead.
            if (DataContainer.instance.playerData.shipData.ships.Any(x => x.shipName == mechaChild.GetComponent<GameShip>().shipName))
                {
                var desiredTank = DataContainer.instance.playerData.shipData.ships.First(x => x.shipName == mechaChild.GetComponent<GameShip>().shipName);
                mechaChild.GetComponent<GameShip>().ingameTankInfo.avatar.sprite = desiredTank.tankSprite;
                }
            else
                {
                mechaChild.GetComponent<GameShip>().ingameTankInfo.avatar.sprite = DataContainer.instance.playerData.shipData.ships[0].tankSprite;
                }
            SetWaitingBots(mechaChild.gameObject.GetComponent<StatePatternEnemy>());
            }

        foreach (Transform mechaChild in currentGameMission.ourTeamContainer)
            {
            if (mechaChild.GetComponent<StatePatternEnemy>() == null)
                {
                mechaChild.gameObject.AddComponent<StatePatternEnemy>();
                }

            mechaChild.gameObject.GetComponent<GameShip>().isAi = true;
            mechaChild.gameObject.GetComponent<GameShip>().team = ShipProps.AllyType.OurTeam;
            // Allies head for targets[0], so a mission with ally bots needs at least one target,
            // or this throws ArgumentOutOfRangeException.
            mechaChild.gameObject.GetComponent<StatePatternEnemy>().wayPoints.Add(currentGameMission.targets[0].transform);
            mechaChild.GetComponent<GameShip>().ShipController.controlledByInput = false;
            GameManager.instance.allGameShips.Add(mechaChild.gameObject.GetComponent<GameShip>());
            mechaChild.GetComponent<GameShip>().UnitStats.SetStats(GameManager.instance.playerShip.shipName, true);


            mechaChild.GetComponent<GameShip>().ArmorIndicator.Init(mechaChild.GetComponent<GameShip>().UnitStats.CurrentArmor, Color.green);


            mechaChild.GetComponent<GameShip>().ingameTankInfo = Instantiate(GuiManager.instance.ingameTankInfoLeft, GuiManager.instance.leftTeamContainer);
            mechaChild.GetComponent<GameShip>().ingameTankInfo.Init(mechaChild.GetComponent<GameShip>().UnitStats.CurrentArmor);

            if (DataContainer.instance.playerData.shipData.ships.Any(x => x.shipName == mechaChild.GetComponent<GameShip>().shipName))
                {
                var desiredTank = DataContainer.instance.playerData.shipData.ships.First(x => x.shipName == mechaChild.GetComponent<GameShip>().shipName);
                mechaChild.GetComponent<GameShip>().ingameTankInfo.avatar.sprite = desiredTank.tankSprite;
                }
            else
                {
                mechaChild.GetComponent<GameShip>().ingameTankInfo.avatar.sprite = DataContainer.instance.playerData.shipData.ships[0].tankSprite;
                }
            }


        // Waves missions subscribe their kill handler here, because SetupTaskSettings subscribes
        // only the KillThemAll types.
        if (currentMission.missionType == Mission.MissionType.Waves)
            {
            EnemyShipDestroy += OnShipDestroy;


            waveAmount = 0;
            targetsAmount = gameMissions[DataContainer.instance.playerData.currentMission].targets.Count;

            // Waves missions must be 11, 21 or 28. For any other, waveAmount stays 0 and the
            // integer division below throws DivideByZeroException.
            if (DataContainer.instance.playerData.currentMission == 11)
                {
                waveAmount = 3;
                }
            else if (DataContainer.instance.playerData.currentMission == 21)
                {
                waveAmount = 3;
                }
            else if (DataContainer.instance.playerData.currentMission == 28)
                {
                waveAmount = 4;
                }

            // Only the first Count / waveAmount targets stay active. For example, 12 targets in 3
            // waves keeps indices 0 to 3 and hides 4 to 11 together with their panels; the cast
            // requires every target here to be a GameShip.
            for (int i = gameMissions[DataContainer.instance.playerData.currentMission].targets.Count / waveAmount; i < gameMissions[DataContainer.instance.playerData.currentMission].targets.Count; i++)
                {
                gameMissions[DataContainer.instance.playerData.currentMission].targets[i].gameObject.SetActive(false);
                (gameMissions[DataContainer.instance.playerData.currentMission].targets[i] as GameShip).ingameTankInfo.gameObject.SetActive(false);
                }
            }
        }

    /// <summary>
    /// Ground buildings and units that are mission targets become enemies, and target buildings
    /// also get Init. Every other building and unit has its collider disabled, and other buildings
    /// also have their armor indicator hidden.
    /// </summary>
    void SetGroundUnits()
        {
        var groundBuildings = FindObjectsOfType<GameGroundBuilding>();

        foreach (var groundUnit in groundBuildings)
            {
            if (currentGameMission.targets.Contains(groundUnit))
                {
                groundUnit.Init();
                groundUnit.team = ShipProps.AllyType.EnemyTeam;
                }
            else
                {
                if (groundUnit.armorIndicator != null)
                    {
                    groundUnit.armorIndicator.gameObject.SetActive(false);
                    }

                if (groundUnit.GetComponent<Collider>() != null)
                    {
                    groundUnit.GetComponent<Collider>().enabled = false;
                    }
                }
            }

        var groundUnits = FindObjectsOfType<GameGroundUnit>();

        foreach (var groundUnit in groundUnits)
            {
            if (currentGameMission.targets.Contains(groundUnit))
                {
                groundUnit.team = ShipProps.AllyType.EnemyTeam;
                }
            else
                {
                if (groundUnit.GetComponent<Collider>() != null)
                    {
                    groundUnit.GetComponent<Collider>().enabled = false;
                    }
                }
            }
        }

    /// <summary>
    /// Shows only minutes and seconds, each with two digits and any fraction dropped. For example,
    /// 179.6 s is 2 min 59.6 s and shows "02:59"; whole hours are not shown, so 3600 s shows
    /// "00:00".
    /// </summary>
    string FormatTime(double seconds)
        {
        var timeSpan = TimeSpan.FromSeconds(seconds);
        return string.Format("{0:D2}:{1:D2}",
                                        timeSpan.Minutes,
                                        timeSpan.Seconds);
        }

    /// <summary>
    /// These are raised through the public report methods below; which handlers are subscribed
    /// depends on the mission type.
    /// </summary>
    public event Action<GameShip> EnemyShipDestroy;
    public event Action<GameGroundBuilding> EnemyDefenceDestroy;
    public event Action<GameGroundUnit> PointChecked;

    /// <summary>
    /// Uses &gt;= so that overshooting still wins; every action after the threshold calls Win
    /// again.
    /// </summary>
    void CheckTaskCompletion()
        {
        if (TaskActionQuantity >= TaskActionRequired)
            {
            //Win game
            GameManager.instance.Win();
            }
        }

    /// <summary>
    /// KillThemAll and KillThemAllInTime listen for ship and defence kills; CheckAllPoint listens
    /// for points. Each call adds another subscription, so calling this twice would count every
    /// event twice.
    /// </summary>
    void SetupTaskSettings()
        {
        currentMission = DataContainer.instance.playerData.missionData.missions[DataContainer.instance.playerData.currentMission];
        TaskActionRequired = DataContainer.instance.playerData.missionData.missions[DataContainer.instance.playerData.currentMission].quantityActionRequired;

        if (currentMission.missionType == Mission.MissionType.KillThemAll || currentMission.missionType == Mission.MissionType.KillThemAllInTime)
            {
            EnemyShipDestroy += OnShipDestroy;
            EnemyDefenceDestroy += OnDefenceDestroy;
            }

        if (currentMission.missionType == Mission.MissionType.CheckAllPoint)
            {
            PointChecked += OnPointChecked;
            }

        // Update counts down only while this label is active, so only timed missions run the
        // clock.
        if (currentMission.missionType == Mission.MissionType.KillThemAllInTime)
            {
            timerLabel.gameObject.SetActive(true);
            }
        }

    /// <summary>
    /// With no handler subscribed, such as in a CheckAllPoint mission, ship kills are ignored.
    /// </summary>
    public void EnemyShipDestroyed(GameShip ship)
        {
        if (EnemyShipDestroy == null)
            {
            return;
            }

        EnemyShipDestroy(ship);
        }

    /// <summary>
    /// Like EnemyShipDestroyed, this ignores the report when no handler is subscribed.
    /// </summary>
    public void EnemyDefenceDestroyed(GameGroundBuilding defence)
        {
        if (EnemyDefenceDestroy == null)
            {
            return;
            }

        EnemyDefenceDestroy(defence);
        }

    void OnDefenceDestroy(GameGroundBuilding destroyedUnit)
        {
        // Only units on a team other than the player's count, and only in the two kill mission
        // types.
        if (destroyedUnit.team != GameManager.instance.playerShip.team && (currentMission.missionType == Mission.MissionType.KillThemAll || currentMission.missionType == Mission.MissionType.KillThemAllInTime))
            {
            TaskActionQuantity++;

            GameGroundBuilding destroyedGroundUnit = null;
            // Looks for this exact object in the targets, as either a GameGroundBuilding or a
            // GamePortBuildings.
            foreach (var target in gameMissions[DataContainer.instance.playerData.currentMission].targets)
                {
                if (target is GameGroundBuilding && target == destroyedUnit)
                    {
                    destroyedGroundUnit = target as GameGroundBuilding;
                    break;
                    }
                else if (target is GamePortBuildings && target == destroyedUnit)
                    {
                    destroyedGroundUnit = target as GamePortBuildings;
                    break;
                    }
                }

            // The destroyed defence must be a current target; otherwise destroyedGroundUnit is
            // null and reading its name throws NullReferenceException.
            Debug.Log(destroyedGroundUnit.name);
            gameMissions[DataContainer.instance.playerData.currentMission].targets.Remove(destroyedGroundUnit);
            CheckTaskCompletion();
            // Runs after the removal so allies move on to the new first target.
            ResetupWaypoints();
            }
        }

    /// <summary>
    /// Overwrites waypoint 0 of each ally with the current first target; once no targets remain,
    /// allies keep their last waypoint.
    /// </summary>
    void ResetupWaypoints()
        {
        foreach (Transform mechaChild in currentGameMission.ourTeamContainer)
            {
            if (mechaChild.GetComponent<StatePatternEnemy>() != null && gameMissions[DataContainer.instance.playerData.currentMission].targets.Count > 0)
                {
                mechaChild.GetComponent<StatePatternEnemy>().wayPoints[0] = gameMissions[DataContainer.instance.playerData.currentMission].targets[0].transform;
                }
            }
        }

    /// <summary>
    /// Counts every enemy ship destroyed in these mission types, even one that is not a target. In
    /// that case destroyedShip stays null and Remove(null) leaves the list unchanged.
    /// </summary>
    void OnShipDestroy(GameShip destroyedUnit)
        {
        if (destroyedUnit.team != GameManager.instance.playerShip.team && (currentMission.missionType == Mission.MissionType.KillThemAll || currentMission.missionType == Mission.MissionType.KillThemAllInTime || currentMission.missionType == Mission.MissionType.Waves))
            {
            TaskActionQuantity++;
            GameShip destroyedShip = null;
            foreach (var target in gameMissions[DataContainer.instance.playerData.currentMission].targets)
                {
                if (target is GameShip && target == destroyedUnit)
                    {
                    destroyedShip = target as GameShip;
                    break;
                    }
                }

            gameMissions[DataContainer.instance.playerData.currentMission].targets.Remove(destroyedShip);
            CheckTaskCompletion();

            // Each wave is revealed by re-enabling targets[0] onward. That works because destroyed
            // ships were removed from the list, so the next wave has moved to the front. In
            // mission 11 with 12 targets, after 4 kills the remaining 8 sit at indices 0 to 7, and
            // 0 to 3 are shown.
            if (currentMission.missionType == Mission.MissionType.Waves)
                {
                if (DataContainer.instance.playerData.currentMission == 11)
                    {
                    if (TaskActionQuantity == 4 || TaskActionQuantity == 8)
                        {
                        // First hides every active panel in the right team container, then shows
                        // the panels of the new wave.
                        foreach (var element in GuiManager.instance.rightTeamContainer.GetComponentsInChildren<IngameTankInfo>())
                            {
                            if (element.gameObject.activeSelf)
                                element.gameObject.SetActive(false);
                            }

                        for (int i = 0; i < 4; i++)
                            {
                            gameMissions[DataContainer.instance.playerData.currentMission].targets[i].gameObject.SetActive(true);
                            gameMissions[DataContainer.instance.playerData.currentMission].targets[i].GetComponent<GameShip>().ingameTankInfo.gameObject.SetActive(true);
                            }
                        }
                    }
                else if (DataContainer.instance.playerData.currentMission == 21)
                    {
                    // Mission 21 runs three waves of 3 ships, revealed after 3 and 6 kills.
                    if (TaskActionQuantity == 3 || TaskActionQuantity == 6)
                        {
                        foreach (var element in GuiManager.instance.rightTeamContainer.GetComponentsInChildren<IngameTankInfo>())
                            {
                            if (element.gameObject.activeSelf)
                                element.gameObject.SetActive(false);
                            }

                        for (int i = 0; i < 3; i++)
                            {
                            gameMissions[DataContainer.instance.playerData.currentMission].targets[i].GetComponent<GameShip>().ingameTankInfo.gameObject.SetActive(true);
                            gameMissions[DataContainer.instance.playerData.currentMission].targets[i].gameObject.SetActive(true);
                            }
                        }
                    }
                else if (DataContainer.instance.playerData.currentMission == 28)
                    {
                    // Mission 28 runs four waves of 4 ships, revealed after 4, 8 and 12 kills.
                    if (TaskActionQuantity == 4 || TaskActionQuantity == 8 || TaskActionQuantity == 12)
                        {
                        foreach (var element in GuiManager.instance.rightTeamContainer.GetComponentsInChildren<IngameTankInfo>())
                            {
                            if (element.gameObject.activeSelf)
                                element.gameObject.SetActive(false);
                            }

                        for (int i = 0; i < 4; i++)
                            {
                            (gameMissions[DataContainer.instance.playerData.currentMission].targets[i] as GameShip).ingameTankInfo.gameObject.SetActive(true);
                            gameMissions[DataContainer.instance.playerData.currentMission].targets[i].gameObject.SetActive(true);
                            }
                        }
                    }
                }
            }
        }

    /// <summary>
    /// Does nothing unless a CheckAllPoint handler is subscribed. If the point is not a target,
    /// targetPoint stays null and Remove does nothing, but the event is still raised with
    /// checkedPoint and still counts.
    /// </summary>
    public void CheckPoint(GameGroundUnit checkedPoint)
        {
        if (PointChecked == null)
            {
            return;
            }

        GameGroundUnit targetPoint = null;
        foreach (var point in gameMissions[DataContainer.instance.playerData.currentMission].targets)
            {
            if (point == checkedPoint)
                {
                targetPoint = checkedPoint;
                break;
                }
            }

        gameMissions[DataContainer.instance.playerData.currentMission].targets.Remove(targetPoint);

        PointChecked(checkedPoint);
        }

    /// <summary>
    /// Turning off the point's sphere collider stops the same point from being counted again.
    /// </summary>
    void OnPointChecked(GameGroundUnit checkedPoint)
        {
        checkedPoint.sphereCollider.enabled = false;
        TaskActionQuantity++;
        CheckTaskCompletion();
        }

    void Update()
        {
        // The clock pauses while the helper panel is showing, so reading the mission description
        // uses no time.
        if (currentMission.missionType == Mission.MissionType.KillThemAllInTime && !GuiManager.instance.helper.activeSelf)
            {
            // Counts down by frame time; for example, 180 s at 60 frames per second takes about
            // 10800 frames to reach 0.
            if (_timer > 0 && timerLabel.IsActive())
                {
                _timer -= Time.deltaTime;
                timerLabel.text = FormatTime(_timer);
                }
            else if (timerLabel.IsActive()) //time is out
                {
                // Lose is called once, because hiding the label makes both branches false on later
                // frames.
                GameManager.instance.Lose();
                timerLabel.gameObject.SetActive(false);
                }
            }

        // Runs every frame for every mission type, not only timed ones.
        ArrowControl();
        }
    }
