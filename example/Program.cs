// The start: this program plays the host's part. It lays out what a scene would hold (data
// assets, managers, ship prefabs, HUD), with blank placeholders for art, and runs the frames.
//   dotnet run --project example -- mission N
//   dotnet run --project example -- battlefield One|Two|Three|Four
//   dotnet run --project example -- menu
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.VSRATE;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each Host.Step advances this many simulated seconds, so the 20000-frame cap ends a battle
    /// that never finishes after 1000 s of game time.
    /// </summary>
    const float FrameTime = 0.05f;
    const int FrameLimit = 20000;

    /// <summary>
    /// Returns 0 after a menu dump or a battle run, and 2 for an unknown mode; bad numbers or
    /// battlefield names throw from the parse calls instead.
    /// </summary>
    public static int Main(string[] args)
    {
        // With no arguments the run is mission 0; with only a mode, the choice defaults to "0".
        string mode = args.Length > 0 ? args[0] : "mission";
        string choice = args.Length > 1 ? args[1] : "0";

        if (mode == "menu")
        {
            // One step is taken before anything is read, so the menu objects get a frame to run
            // their Start methods, which is where MenuManager writes the gold labels.
            Scenes.LoadMenu();
            Host.Step(FrameTime);
            // The popups are added in the enum order of crew roles, so index 0 is the Captain
            // popup; it is built closed and is switched on here before its texts are printed.
            BuyCrewMemberPopup popup = Scenes.popups[0];
            popup.gameObject.SetActive(true);
            Console.WriteLine("Gold: " + MenuManager.instance.goldLabels[0].text);
            Console.WriteLine(popup.nameMember.text + ": " + popup.bonusValue1.text + " " + popup.bonusValue2.text + " "
                + popup.bonusValue3.text + ", price " + popup.price.text);
            return 0;
        }

        if (mode == "battlefield")
        {
            // Enum.Parse accepts the names One to Four and throws an ArgumentException on any
            // other name.
            Scenes.LoadBattlefield((BattleFieldType)Enum.Parse(typeof(BattleFieldType), choice));
        }
        else if (mode == "mission")
        {
            // int.Parse throws on text that is not a number; the index is not range-checked here,
            // and the data holds missions 0 to 28.
            Scenes.LoadMission(int.Parse(choice));
        }
        else
        {
            Console.WriteLine("usage: mission N | battlefield One|Two|Three|Four | menu");
            return 2;
        }

        // No one is at the controls: the player's ship holds still and the bots fight on their own.
        int frame = 0;
        // The loop stops as soon as GameManager shows either screen, or at the frame cap. No input
        // is ever sent, so the result depends only on the bots.
        while (frame < FrameLimit && !GuiManager.instance.winScreen.activeSelf && !GuiManager.instance.loseScreen.activeSelf)
        {
            Host.Step(FrameTime);
            frame++;
        }

        // The reward text is written by GameManager.Win just before it shows the win screen, so it
        // is read only in the won case.
        string outcome = GuiManager.instance.winScreen.activeSelf ? "won, reward " + GuiManager.instance.reward.text
            : GuiManager.instance.loseScreen.activeSelf ? "lost" : "not over";
        // Elapsed time is frames times FrameTime, e.g. 200 frames give 10 s. Gold starts at 300,
        // so winning mission 0 (reward 50) prints 350.
        Console.WriteLine("Battle " + outcome + " after " + (frame * FrameTime) + " s; gold " + DataContainer.instance.playerData.gold);
        return 0;
    }
}

/// <summary>
/// The scenes, as the editor would lay them out. Each builds a new scene through Host.Load.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The crew popups of the last menu scene, one per role.
    /// </summary>
    public static readonly List<BuyCrewMemberPopup> popups = new List<BuyCrewMemberPopup>();

    /// <summary>
    /// These mission indexes get the Waves type, and EnemyCount gives them larger fleets than the
    /// two ships of every other mission.
    /// </summary>
    static readonly int[] WaveMissions = { 11, 21, 28 };

    /// <summary>
    /// A null parent leaves the object at the scene root. Passing active = false builds the object
    /// switched off, as the win, lose and helper objects are.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Every component gets its own new GameObject, named for the inspector hierarchy.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Places the object on the water plane (y = 0) at the given x and z, and returns it so calls
    /// can be chained.
    /// </summary>
    static GameObject At(GameObject go, float x, float z)
    {
        go.transform.position = new Vector3(x, 0f, z);
        return go;
    }

    /// <summary>
    /// Each setup carries three bonuses in a fixed order: armor, speed, reload. The unlock and
    /// current flags are left false.
    /// </summary>
    static CrewData.ShipCrewMember.SetUp SetUp(string name, float price, float armor, float speed, float reload)
    {
        return new CrewData.ShipCrewMember.SetUp
        {
            memberName = name,
            price = price,
            bonus = new[]
            {
                new CrewData.Bonus { bonusType = CrewData.Bonus.BonusType.armor, bonusValue = armor },
                new CrewData.Bonus { bonusType = CrewData.Bonus.BonusType.speed, bonusValue = speed },
                new CrewData.Bonus { bonusType = CrewData.Bonus.BonusType.reload, bonusValue = reload }
            }
        };
    }

    /// <summary>
    /// The enemy ships a mission's container holds.
    /// </summary>
    static int EnemyCount(int mission)
    {
        // Mission 11 has 12 enemies, 21 has 9, 28 has 16, and every other mission has 2.
        return mission == 11 ? 12 : mission == 21 ? 9 : mission == 28 ? 16 : 2;
    }

    /// <summary>
    /// The data assets: 29 missions (waves at 11, 21 and 28), two ships, three crew roles.
    /// </summary>
    static PlayerData Data()
    {
        // Each call builds a new set of assets, so every loaded scene starts again from 300 gold
        // and mission 0.
        var data = ScriptableObject.CreateInstance<PlayerData>();
        data.gold = 300f;
        data.upgradeData = ScriptableObject.CreateInstance<UpgradeData>();
        data.shopItems = ScriptableObject.CreateInstance<ShopItems>();
        data.shipData = ScriptableObject.CreateInstance<ShipData>();
        data.shipData.ships = new[]
        {
            new ShipProps { shipName = "Kamchatka", tankSprite = new Sprite(), armor = 100f, speed = 12f, damageMachingun = 4f, damageTorpedo = 30f, reload = 1f, detectRadius = 400f },
            new ShipProps { shipName = "Varyag", tankSprite = new Sprite(), armor = 120f, speed = 10f, damageMachingun = 5f, damageTorpedo = 35f, reload = 1.2f, detectRadius = 400f }
        };
        // The first ship is the player's ship. Battle builds its prefabs in this same order, so
        // prefabs[0] matches it.
        data.currentPlayerShip = data.shipData.ships[0];

        data.shipCrewData = ScriptableObject.CreateInstance<CrewData>();
        // One crew member per enum value, so there are three roles, and each role offers the same
        // three setups.
        data.shipCrewData.shipCrewMembers = Enum.GetValues(typeof(CrewData.ShipCrewMember.ShipCrewMemberType))
            .Cast<CrewData.ShipCrewMember.ShipCrewMemberType>()
            .Select(type => new CrewData.ShipCrewMember
            {
                shipMemberType = type,
                avatar = new Sprite(),
                setup = new[] { SetUp("Petrov", 100f, 10f, 1f, -0.1f), SetUp("Orlov", 250f, 20f, 2f, 0f), SetUp("Volkov", 500f, 40f, 3f, -0.3f) }
            }).ToArray();

        data.missionData = ScriptableObject.CreateInstance<MissionData>();
        data.missionData.missions = Enumerable.Range(0, 29).Select(i =>
        {
            // The wave list is checked before the modulo rule. Mission 11 is therefore Waves even
            // though 11 % 3 == 2 would make it CheckAllPoint; mission 0 is KillThemAll, 1 is
            // KillThemAllInTime and 2 is CheckAllPoint.
            var type = WaveMissions.Contains(i) ? Mission.MissionType.Waves
                : i % 3 == 0 ? Mission.MissionType.KillThemAll
                : i % 3 == 1 ? Mission.MissionType.KillThemAllInTime : Mission.MissionType.CheckAllPoint;
            // The reward grows by 10 per mission: mission 0 pays 50 and mission 28 pays 330. Only
            // mission 0 starts unlocked.
            return new Mission
            {
                missionName = "Mission " + i,
                missionType = type,
                reward = 50f + 10f * i,
                description = type + ": " + (type == Mission.MissionType.CheckAllPoint ? "reach every checkpoint." : "sink every target."),
                quantityActionRequired = type == Mission.MissionType.CheckAllPoint ? 3 : type == Mission.MissionType.Waves ? EnemyCount(i) : EnemyCount(i) + 1,
                Unlock = i == 0
            };
        }).ToArray();
        return data;
    }

    /// <summary>
    /// GameManager.Win calls SaveData.Save, so a battle scene needs this container before any win
    /// can happen.
    /// </summary>
    static void DataContainer(PlayerData data)
    {
        var container = Add<DataContainer>("DataContainer");
        container.playerData = data;
        container.SaveData = ScriptableObject.CreateInstance<SaveDataContainer>();
    }

    static void Indicator(Transform parent)
    {
        // The Image sits on the same child object. GameShip finds this indicator with
        // GetComponentInChildren.
        var indicator = Add<ArmorIndicator>("Indicator", parent);
        indicator.indicator = indicator.gameObject.AddComponent<Image>();
    }

    /// <summary>
    /// A HUD row prefab: bar, avatar and the bar colours.
    /// </summary>
    static IngameTankInfo Row(string name)
    {
        // Colour index 0 (green) is for allies and index 2 (red) is for enemies; the yellow at
        // index 1 sits between them.
        var row = Host.Prefab(name).AddComponent<IngameTankInfo>();
        row.indicator = Add<Image>("Bar", row.transform);
        row.avatar = Add<Image>("Avatar", row.transform);
        row.sliderColor = new[] { Color.green, new Color(1f, 1f, 0f), Color.red };
        return row;
    }

    static GameGroundBuilding Building<T>(string name, Transform parent) where T : GameGroundBuilding, new()
    {
        var building = Add<T>(name, parent);
        // The collider is solid, not a trigger, and enabled, which is what GameShip.CanHit
        // requires before the machine gun can hit the building.
        building.gameObject.AddComponent<SphereCollider>().radius = 20f;
        building.destroydEffect = Make("Destroyed effect", building.transform, false);
        Indicator(building.transform);
        return building;
    }

    /// <summary>
    /// Loads a battle: what every battle holds (data, ship and torpedo prefabs, GameManager and the
    /// HUD), then the mode's own layout.
    /// </summary>
    static void LoadBattle(Action<PlayerData, List<GameObject>> layout)
    {
        // The player data is built inside the load callback, so each load starts from fresh
        // assets. Battle runs before the mode layout, so the ship prefabs already exist when the
        // layout uses them.
        Host.Load(() =>
        {
            PlayerData data = Data();
            layout(data, Battle(data));
        });
    }

    static List<GameObject> Battle(PlayerData data)
    {
        DataContainer(data);

        var resources = ScriptableObject.CreateInstance<ResourcesData>();
        resources.fireMachingunSoundClip = new AudioClip();
        resources.fireTorpedoSoundClip = new AudioClip();
        resources.machingunFire = Host.Prefab("Machine-gun fire");
        resources.torpedoFire = Host.Prefab("Torpedo fire");
        // The resources asset is stored under this key in Resources.assets, so it can be found by
        // that path rather than by a field reference.
        Resources.assets["Data/ResourcesData"] = resources;

        var torpedo = Host.Prefab("Torpedo").AddComponent<Torpedo>();
        var fuse = torpedo.gameObject.AddComponent<SphereCollider>();
        fuse.radius = 2f;
        // The torpedo's collider starts disabled and is handed to the torpedo as col.
        fuse.enabled = false;
        torpedo.col = fuse;
        torpedo.expPref = Host.Prefab("Explosion");

        var prefabs = data.shipData.ships.Select(props =>
        {
            // Every ship prefab shares the single torpedo prefab, and its weapon stats come from
            // UnitStats rather than from ShipProps here.
            var ship = Host.Prefab(props.shipName).AddComponent<GameShip>();
            ship.shipName = props.shipName;
            ship.torpedo = torpedo;
            ship.destroydEffect = Host.Prefab("Ship explosion");
            ship.gameObject.AddComponent<UnitStats>();
            ship.gameObject.AddComponent<ShipController>();
            // The Rigidbody lets a ship raise trigger events, which is how GameGroundUnit sees the
            // player's ship reach a checkpoint. The solid collider of radius 8 also makes the ship
            // a valid machine-gun target.
            ship.gameObject.AddComponent<Rigidbody>();
            ship.gameObject.AddComponent<SphereCollider>().radius = 8f;
            Indicator(ship.transform);
            return ship.gameObject;
        }).ToList();

        // GameManager.Start chooses the mode manager from currentGameMode, which the layout sets
        // later in this same load callback.
        var game = Add<GameManager>("GameManager");
        game.shipsPrefabs = prefabs;
        game.exlosionSnd = game.gameObject.AddComponent<AudioSource>();
        game.mainCamera = Add<Camera>("Main Camera");

        var gui = Add<GuiManager>("HUD");
        gui.ingameTankInfoLeft = Row("Left row");
        gui.ingameTankInfoRight = Row("Right row");
        gui.leftTeamContainer = Make("Left team", gui.transform).transform;
        gui.rightTeamContainer = Make("Right team", gui.transform).transform;
        gui.reward = Add<Text>("Reward", gui.transform);
        gui.helper = Make("Helper", gui.transform, false);
        gui.helperText = gui.helper.AddComponent<Text>();
        // The win and lose screens are built inactive. Main's loop watches their activeSelf to
        // detect the end of the battle.
        gui.winScreen = Make("Win screen", gui.transform, false);
        gui.winScreen.AddComponent<WinScreen>().doubleRewardButton = Add<Button>("Double reward", gui.winScreen.transform);
        gui.loseScreen = Make("Lose screen", gui.transform, false);
        return prefabs;
    }

    public static void LoadBattlefield(BattleFieldType type)
    {
        LoadBattle((data, prefabs) =>
        {
            data.currentGameMode = GameMode.Battlefield;
            data.currentBattlefieldType = type;

            var battlefield = Add<BattlefieldManager>("BattlefieldManager");
            battlefield.shipsPrefabs = prefabs;
            battlefield.allShips = new List<GameShip>();
            // There are 12 ally spawns along z = 0, spaced 40 apart from x = -220 (i = 0) to x =
            // 220 (i = 11). The 15 enemy spawns lie along z = 700, from x = -280 to 280.
            battlefield.allySpawnPoints = Enumerable.Range(0, 12).Select(i => At(Make("Ally spawn"), i * 40f - 220f, 0f).AddComponent<SpawnPoint>()).ToArray();
            battlefield.enemySpawnPoints = Enumerable.Range(0, 15).Select(i => At(Make("Enemy spawn"), i * 40f - 280f, 700f).AddComponent<SpawnPoint>()).ToArray();

            // The buoys have trigger colliders, so CanHit never picks them as machine-gun targets.
            // Battlefield bots patrol between ground units like these.
            At(Add<GameGroundUnit>("Buoy west").gameObject, -80f, 350f).AddComponent<SphereCollider>().isTrigger = true;
            At(Add<GameGroundUnit>("Buoy east").gameObject, 80f, 350f).AddComponent<SphereCollider>().isTrigger = true;
            // The lighthouse stands midway between the two spawn lines, at z = 350.
            At(Building<GameGroundBuilding>("Lighthouse", null).gameObject, 0f, 350f);
        });
    }

    public static void LoadMission(int index)
    {
        LoadBattle((data, prefabs) =>
        {
            data.currentGameMode = GameMode.Missions;
            // The chosen index becomes currentMission. GameManager.Win reads this value for the
            // reward, then increments it.
            data.currentMission = index;

            var manager = Add<MissionManager>("MissionManager");
            manager.arrow = Make("Arrow", null, false).transform;
            manager.pauseText = Add<Text>("Pause text");
            manager.pauseText.gameObject.SetActive(false);
            manager.timerLabel = Add<Text>("Timer");
            manager.timerLabel.gameObject.SetActive(false);
            manager.playerSpawnPoint = Make("Player spawn").transform;
            // All 29 missions are built, each switched off. Select's index keeps every GameMission
            // at the same position as its Mission data.
            manager.gameMissions = data.missionData.missions.Select((mission, i) => BuildMission(mission, i, prefabs)).ToArray();

            At(Building<GameGroundBuilding>("Lighthouse", null).gameObject, 300f, 100f);
        });
    }

    /// <summary>
    /// One mission's layout, inactive until MissionManager starts it: an ally near the player,
    /// enemies ahead, and its targets (a port and the enemies, or three checkpoints).
    /// </summary>
    static GameMission BuildMission(Mission mission, int index, List<GameObject> prefabs)
    {
        var gameMission = Add<GameMission>("Mission " + index);
        // The mission is switched off right away. Everything created under it stays inactive until
        // the MissionManager enables the mission.
        gameMission.gameObject.SetActive(false);
        gameMission.ourTeamContainer = Make("Our team", gameMission.transform).transform;
        gameMission.enemyTEamContainer = Make("Enemy team", gameMission.transform).transform;
        gameMission.targets = new List<GameUnit>();
        gameMission.waypoint = new List<Waypoint>();

        if (mission.missionType == Mission.MissionType.CheckAllPoint)
        {
            for (int i = 1; i <= 3; i++)
            {
                // Checkpoint i is placed at x = 100*(2-i) and z = 150*i, which gives (100,150),
                // (0,300) and (-100,450) in the order they are listed.
                var point = At(Add<GameGroundUnit>("Checkpoint " + i, gameMission.transform).gameObject, 100f * (2 - i), 150f * i);
                var trigger = point.AddComponent<SphereCollider>();
                trigger.isTrigger = true;
                trigger.radius = 25f;
                gameMission.targets.Add(point.GetComponent<GameGroundUnit>());
            }
        }
        else if (mission.missionType != Mission.MissionType.Waves)
        {
            // Waves missions get no port. KillThemAll missions get the port plus the enemies, so
            // mission 0 lists 1 + 2 = 3 targets, which equals its quantityActionRequired of
            // EnemyCount + 1.
            gameMission.targets.Add(At(Building<GamePortBuildings>("Port", gameMission.transform).gameObject, 0f, 300f).GetComponent<GameUnit>());
        }

        // The one ally always uses the first ship prefab and is placed just behind and to the
        // right of the origin.
        At(UnityEngine.Object.Instantiate(prefabs[0], gameMission.ourTeamContainer), 40f, -20f);
        for (int i = 0; i < EnemyCount(index); i++)
        {
            // Enemy types alternate between the prefabs. Enemies stand four to a row at x = -75,
            // -25, 25 and 75, with rows 60 apart from z = 500; enemy 5 goes to (-25, 560), and
            // mission 28's 16 ships fill four rows.
            var enemy = At(UnityEngine.Object.Instantiate(prefabs[i % prefabs.Count], gameMission.enemyTEamContainer), (i % 4) * 50f - 75f, 500f + (i / 4) * 60f);
            // Turning 180 degrees makes each enemy face back toward the player's side (negative
            // z).
            enemy.transform.eulerAngles = new Vector3(0f, 180f, 0f);
            // In checkpoint missions the enemies are not targets, so those missions count only
            // their three checkpoints.
            if (mission.missionType != Mission.MissionType.CheckAllPoint)
            {
                gameMission.targets.Add(enemy.GetComponent<GameShip>());
            }
        }
        return gameMission;
    }

    /// <summary>
    /// The menu: gold labels, the crew panel, one crew popup per role (closed), and the rate-us
    /// window with its buttons.
    /// </summary>
    public static void LoadMenu()
    {
        // The list is cleared before loading, so it holds only the popups of this menu scene.
        popups.Clear();
        Host.Load(() =>
        {
            PlayerData data = Data();
            DataContainer(data);

            var menu = Add<MenuManager>("Menu");
            menu.playerData = data;
            // Six icons, one for each BonusType value, in the enum's order.
            menu.bonusIcons = Enumerable.Range(0, 6).Select(i => new Sprite()).ToArray();
            menu.goldLabels = new[] { Add<Text>("Gold", menu.transform), Add<Text>("Shop gold", menu.transform) };
            menu.helper = Make("Helper", menu.transform, false);
            menu.helperText = menu.helper.AddComponent<Text>();

            var upgrades = Add<UpgradeMaster>("Crew panel", menu.transform);
            // There are three name labels, one for each crew role.
            upgrades.memberNames = Enumerable.Range(0, 3).Select(i => Add<Text>("Member " + i, upgrades.transform)).ToArray();

            foreach (var member in data.shipCrewData.shipCrewMembers)
            {
                var popup = Add<BuyCrewMemberPopup>("Popup " + member.shipMemberType, menu.transform);
                // The popup is switched off at once, and its fields are filled while it is off.
                popup.gameObject.SetActive(false);
                popup.currentCrewMemberType = member.shipMemberType;
                Transform t = popup.transform;
                popup.leftButton = Add<Button>("Left", t);
                popup.rightButton = Add<Button>("Right", t);
                popup.cancelButton = Add<Button>("Cancel", t);
                popup.buyButton = Add<Button>("Buy", t);
                popup.selectButton = Add<Button>("Select", t);
                popup.price = Add<Text>("Price", t);
                popup.nameMember = Add<Text>("Name", t);
                popup.bonusIcon1 = Add<Image>("Bonus icon 1", t);
                popup.bonusIcon2 = Add<Image>("Bonus icon 2", t);
                popup.bonusIcon3 = Add<Image>("Bonus icon 3", t);
                popup.bonusValue1 = Add<Text>("Bonus 1", t);
                popup.bonusValue2 = Add<Text>("Bonus 2", t);
                popup.bonusValue3 = Add<Text>("Bonus 3", t);
                popup.avatar = Add<Image>("Avatar", t);
                popups.Add(popup);
            }

            var rateUs = Add<RateUsManager>("Rate us", menu.transform);
            rateUs.storeURL = "market://details?id=naval.battle";
            rateUs.email = "support@naval.battle";
            rateUs.rateUsWindow = Make("Rate us window", rateUs.transform, false);
            var stars = rateUs.rateUsWindow.AddComponent<StarsManager>();
            stars.stars = Enumerable.Range(0, 5).Select(i => Add<Image>("Star " + i, rateUs.rateUsWindow.transform).gameObject).ToArray();
            for (int i = 0; i < stars.stars.Length; i++)
            {
                // The loop index is copied into a new variable on each pass, so each star's
                // listener passes its own number. Capturing i itself would give every star the
                // value the loop ends with.
                int star = i;
                stars.stars[i].AddComponent<Button>().onClick.AddListener(() => stars.OnClicked(star));
            }
            // Wire adds a Button to the same GameObject as the script, taken from the delegate's
            // Target, and makes its click call the given method.
            Wire(Add<ButtonClose>("Close", rateUs.rateUsWindow.transform).OnClickedClose);
            Wire(Add<ButtonRateUs>("Rate", rateUs.rateUsWindow.transform).OnClikedRateUs);
            Wire(Add<ButtonSendEmail>("Email", rateUs.rateUsWindow.transform).OnClikedSendEmail);
            var show = Add<ButtonShowRatingWindows>("Show rating", menu.transform);
            // The Text is placed on the button's own object.
            show.text = show.gameObject.AddComponent<Text>();
            Wire(show.OnClicked);
        });
    }

    /// <summary>
    /// A Button beside the script, its click calling the script as the inspector would wire it.
    /// </summary>
    static void Wire(UnityEngine.Events.UnityAction onClick)
    {
        ((Component)onClick.Target).gameObject.AddComponent<Button>().onClick.AddListener(onClick);
    }
}
