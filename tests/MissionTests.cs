/*
 * Plays missions from MissionManager.gameMissions and checks setup, win and loss rules for each
 * kind of task: destroying all targets, doing so against a clock, visiting checkpoints and
 * clearing waves. Tests reach the running mission through Current, change state by damaging
 * targets or moving the player, and read progress from TaskActionQuantity and the win and lose
 * screens. StartMission may be called more than once in a test to switch missions.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Team = ShipProps.AllyType;

public class MissionTests : SceneTest
{
    static GameMission Current
    {
        get { return MissionManager.instance.currentGameMission; }
    }

    [Fact]
    public void StartSpawnsThePlayerAndBotsAndSetsTheTargets()
    {
        StartMission(0);

        MissionManager manager = MissionManager.instance;
        GameShip player = GameManager.instance.playerShip;
        Assert.Same(manager.gameMissions[0], Current);
        Assert.True(Current.gameObject.activeSelf);
        Assert.False(manager.gameMissions[1].gameObject.activeSelf);
        // The player spawns at the manager's spawn point on our team, while the other missions
        // stay inactive.
        Assert.Equal(manager.playerSpawnPoint.position, player.transform.position);
        Assert.Equal(Team.OurTeam, player.team);

        GameShip enemy = Bots(Team.EnemyTeam)[0];
        GameShip ally = Bots(Team.OurTeam)[0];
        // Enemy bots head first for the player and ally bots for the first mission target.
        Assert.Same(player.transform, enemy.GetComponent<StatePatternEnemy>().wayPoints[0]);
        Assert.Same(Current.targets[0].transform, ally.GetComponent<StatePatternEnemy>().wayPoints[0]);
        Assert.Equal(Color.red, enemy.ArmorIndicator.indicator.color);
        Assert.Equal(2, GuiManager.instance.leftTeamContainer.GetComponentsInChildren<IngameTankInfo>().Length);
        Assert.Equal(2, GuiManager.instance.rightTeamContainer.GetComponentsInChildren<IngameTankInfo>().Length);
        Assert.False(enemy.GetComponent<StatePatternEnemy>().wait);

        Assert.Equal(Team.EnemyTeam, Current.targets[0].team);
        // The lighthouse is not a target of this mission, so it gets no collider and no armor bar.
        var lighthouse = Object.FindObjectsOfType<GameGroundBuilding>().Single(x => x.name == "Lighthouse");
        Assert.False(lighthouse.GetComponent<Collider>().enabled);
        Assert.False(lighthouse.armorIndicator.gameObject.activeSelf);

        // The mission's description fills both the pause text and the helper.
        string description = Data.missionData.missions[0].description;
        Assert.Equal(description, manager.pauseText.text);
        Assert.Equal(description, GuiManager.instance.helperText.text);
        Assert.True(GuiManager.instance.helper.activeSelf);

        // In mission 8 every enemy bot waits in place, and the guide arrow points with a positive
        // x component.
        StartMission(8);
        Assert.True(Bots(Team.EnemyTeam).All(x => x.GetComponent<StatePatternEnemy>().wait));
        Assert.True(MissionManager.instance.arrow.forward.x > 0.3f);
    }

    [Fact]
    public void KillThemAllIsWonWhenEveryTargetIsDestroyed()
    {
        StartMission(0);
        Freeze();

        var targets = Current.targets.ToList();
        // Two of the three targets are sunk first: the count reaches 2 and the win screen stays
        // hidden until the last one.
        foreach (var target in targets.Skip(1))
        {
            target.TakeDamage(1000f);
        }
        Assert.Equal(2, MissionManager.instance.TaskActionQuantity);
        Assert.False(GuiManager.instance.winScreen.activeSelf);

        targets[0].TakeDamage(1000f);
        Assert.True(GuiManager.instance.winScreen.activeSelf);
        // Winning adds 50 to the starting 300 gold, unlocks the next mission, moves currentMission
        // to it and saves.
        Assert.Equal(350f, Data.gold);
        Assert.True(Data.missionData.missions[1].Unlock);
        Assert.Equal(1, Data.currentMission);
        Assert.True(File.Exists(SaveFile));
    }

    [Fact]
    public void KillThemAllInTimeCountsDownWhileTheHelperIsHiddenThenLoses()
    {
        StartMission(1);
        Freeze();
        Text timer = MissionManager.instance.timerLabel;

        Assert.True(timer.gameObject.activeSelf);
        // For the first 2 seconds the helper is up and the timer text is empty; by 4 seconds the
        // helper is gone and the countdown reads 02:5 followed by one more digit.
        Run(2f);
        Assert.Equal("", timer.text);
        Run(2f);
        Assert.False(GuiManager.instance.helper.activeSelf);
        Assert.StartsWith("02:5", timer.text);

        // Letting the clock run out loses the mission and hides the timer.
        Run(180f);
        Assert.True(GuiManager.instance.loseScreen.activeSelf);
        Assert.False(timer.gameObject.activeSelf);
    }

    [Fact]
    public void CheckAllPointCountsEachCheckpointOnceAndWinsAtTheLast()
    {
        StartMission(2);
        Freeze();
        Transform player = GameManager.instance.playerShip.transform;
        var points = Current.targets.Cast<GameGroundUnit>().ToList();

        // Reaching a checkpoint counts it, turns its trigger off and drops it from targets, so the
        // next point moves to targets[0]; the arrow's x component is then near zero.
        player.position = points[0].transform.position;
        Host.Step(Frame);
        Assert.Equal(1, MissionManager.instance.TaskActionQuantity);
        Assert.False(points[0].sphereCollider.enabled);
        Assert.Same(points[1], Current.targets[0]);
        Assert.Equal(0f, MissionManager.instance.arrow.forward.x, 3);

        // Leaving and re-entering the same point does not count it again.
        player.position = Vector3.zero;
        Host.Step(Frame);
        player.position = points[0].transform.position;
        Host.Step(Frame);
        Assert.Equal(1, MissionManager.instance.TaskActionQuantity);

        // The win screen stays hidden until the last checkpoint is reached.
        foreach (var point in points.Skip(1))
        {
            Assert.False(GuiManager.instance.winScreen.activeSelf);
            player.position = point.transform.position;
            Host.Step(Frame);
        }
        Assert.True(GuiManager.instance.winScreen.activeSelf);
    }

    [Fact]
    public void WavesBringTheNextWaveInWhenTheLastOneSinks()
    {
        StartMission(11);
        Freeze();
        // The targets come in waves of four: only the first four start active, and later ships and
        // their team-list entries are hidden.
        var ships = Current.targets.Cast<GameShip>().ToList();

        Assert.True(ships.Take(4).All(x => x.gameObject.activeSelf));
        Assert.True(ships.Skip(4).All(x => !x.gameObject.activeSelf && !x.ingameTankInfo.gameObject.activeSelf));

        // Three sinkings leave the next wave hidden; the fourth brings in ships 4 to 7 with their
        // entries and hides the sunk wave's entries, while ship 8 stays hidden.
        foreach (var ship in ships.Take(3))
        {
            ship.TakeDamage(1000f);
        }
        Assert.False(ships[4].gameObject.activeSelf);
        ships[3].TakeDamage(1000f);

        Assert.True(ships.Skip(4).Take(4).All(x => x.gameObject.activeSelf && x.ingameTankInfo.gameObject.activeSelf));
        Assert.True(ships.Take(4).All(x => !x.ingameTankInfo.gameObject.activeSelf));
        Assert.False(ships[8].gameObject.activeSelf);
    }

    [Fact]
    public void KillsThatTheMissionDoesNotCountChangeNothing()
    {
        StartMission(0);
        // Destroying something the mission does not count, such as the lighthouse in missions 0
        // and 1 or an enemy ship in the checkpoint mission, leaves TaskActionQuantity at 0.
        Object.FindObjectsOfType<GameGroundBuilding>().Single(x => x.name == "Lighthouse").Death();
        Assert.Equal(0, MissionManager.instance.TaskActionQuantity);

        StartMission(2);
        Bots(Team.EnemyTeam)[0].TakeDamage(1000f);
        Assert.Equal(0, MissionManager.instance.TaskActionQuantity);

        StartMission(1);
        Object.FindObjectsOfType<GameGroundBuilding>().Single(x => x.name == "Lighthouse").Death();
        Assert.Equal(0, MissionManager.instance.TaskActionQuantity);
    }
}
