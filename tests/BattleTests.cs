/*
 * Drives whole battlefield and mission scenes through the SceneTest host and checks spawning,
 * damage, torpedoes, crew-adjusted stats and input control. Each test starts a scene, often
 * freezes it, then acts on ships directly with TakeDamage or Fire calls and advances time with
 * Host.Step or Run before reading back GUI and game state. Bots(team) returns only the bot ships
 * of one team, so four against four shows up as three allied bots plus the player.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Team = ShipProps.AllyType;

public class BattleTests : SceneTest
{
    [Fact]
    public void BattlefieldOneSpawnsFourAgainstFourAndWinsSixtyGoldWhenEveryEnemySinks()
    {
        StartBattlefield(BattleFieldType.One);

        GameShip player = GameManager.instance.playerShip;
        // The player ship is expected first in allShips, ahead of every bot.
        Assert.Same(player, BattlefieldManager.instance.allShips[0]);
        Assert.Equal("Kamchatka", player.shipName);
        Assert.Equal(3, Bots(Team.OurTeam).Count);
        Assert.Equal(4, Bots(Team.EnemyTeam).Count);
        Assert.Equal(Color.red, Bots(Team.EnemyTeam)[0].ArmorIndicator.indicator.color);
        Assert.Equal(Color.green, Bots(Team.OurTeam)[0].ArmorIndicator.indicator.color);
        Assert.Equal(4, GuiManager.instance.leftTeamContainer.GetComponentsInChildren<IngameTankInfo>().Length);
        Assert.Equal(4, GuiManager.instance.rightTeamContainer.GetComponentsInChildren<IngameTankInfo>().Length);
        Assert.True(GuiManager.instance.helper.activeSelf);
        // The helper greeting is picked from a set, so the test accepts any of these three lines
        // rather than one fixed text.
        Assert.Contains(GuiManager.instance.helperText.text, new[] { "Get ready for battle!", "Time to test your steel!", "Bursting for some action?" });
        // The camera sits at the player's position plus cameraOffset as soon as the battle starts.
        Assert.Equal(player.transform.position + GameManager.instance.cameraOffset, GameManager.instance.mainCamera.transform.position);
        // The lighthouse is scenery here: its collider and armor bar stay off, so it can be
        // neither hit nor shown as a target.
        var lighthouse = Object.FindObjectOfType<GameGroundBuilding>();
        Assert.False(lighthouse.GetComponent<Collider>().enabled);
        Assert.False(lighthouse.armorIndicator.gameObject.activeSelf);

        // Every enemy but the first is sunk before it, so the win screen can be checked as still
        // hidden until the last one goes down.
        Freeze();
        var enemies = Bots(Team.EnemyTeam);
        foreach (var enemy in enemies.Skip(1))
        {
            enemy.TakeDamage(1000f);
        }
        Assert.False(GuiManager.instance.winScreen.activeSelf);
        enemies[0].TakeDamage(1000f);

        Assert.True(GuiManager.instance.winScreen.activeSelf);
        // 360 is the starting 300 gold plus the 60 reward shown on the win screen; winning also
        // stops time and writes the save file.
        Assert.Equal(360f, Data.gold);
        Assert.Equal("60", GuiManager.instance.reward.text);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(File.Exists(SaveFile));
    }

    [Fact]
    public void BattlefieldFourSpawnsOneAgainstFifteenAndIsLostWithThePlayersShip()
    {
        StartBattlefield(BattleFieldType.Four);

        // Battlefield four has no allied bots, so the player alone faces fifteen enemies and
        // sinking the player ends the battle as a loss.
        Assert.Empty(Bots(Team.OurTeam));
        Assert.Equal(15, Bots(Team.EnemyTeam).Count);

        GameManager.instance.playerShip.TakeDamage(1000f);
        Assert.True(GuiManager.instance.loseScreen.activeSelf);
        Assert.False(GuiManager.instance.winScreen.activeSelf);
    }

    [Fact]
    public void TorpedoArmsAfterOneAndAHalfSecondsAndHitsOnlyTheOtherTeam()
    {
        StartBattlefield(BattleFieldType.One);
        Freeze();
        GameShip player = GameManager.instance.playerShip;
        GameShip ally = Bots(Team.OurTeam)[0];
        GameShip enemy = Bots(Team.EnemyTeam)[0];
        // A point 100 units straight ahead along z, in the torpedo's path.
        Vector3 ahead = player.transform.position + new Vector3(0f, 0f, 100f);

        ally.transform.position = ahead;
        player.FireTorpedo();
        // One frame after firing, the torpedo already sits more than 15 units ahead of the player,
        // with its collider still off.
        Host.Step(Frame);
        Torpedo torpedo = Object.FindObjectOfType<Torpedo>();
        Assert.True(torpedo.transform.position.z > player.transform.position.z + 15f);
        Assert.False(torpedo.col.enabled);
        // After 1.5 seconds the collider turns on; 3 seconds later the torpedo is gone, the ally
        // in its path still has its full 100 armor, and the explosion sound is playing.
        Run(1.5f);
        Assert.True(torpedo.col.enabled);
        Run(3f);
        Assert.Null(Object.FindObjectOfType<Torpedo>());
        Assert.Equal(100f, ally.UnitStats.CurrentArmor);
        Assert.True(GameManager.instance.exlosionSnd.isPlaying);

        // With the ally moved away, the same shot at an enemy costs it 30 armor, leaving 70.
        ally.transform.position = Vector3.zero;
        enemy.transform.position = ahead;
        player.FireTorpedo();
        Run(4f);
        Assert.Equal(70f, enemy.UnitStats.CurrentArmor);
    }

    [Fact]
    public void DamageShowsOnTheBarsAndSinksShipsAndBuildingsAtZero()
    {
        StartMission(0);
        GameShip player = GameManager.instance.playerShip;
        var port = (GameGroundBuilding)MissionManager.instance.currentGameMission.targets[0];
        var enemy = (GameShip)MissionManager.instance.currentGameMission.targets[1];

        // Two back-to-back machine-gun calls leave the port's bar at 46; a third, fired after
        // waiting 1.05 seconds, lowers it by 4 to 42.
        player.FireMachingun();
        player.FireMachingun();
        Assert.Equal(46f, port.armorIndicator.Value);
        Run(1.05f);
        player.FireMachingun();
        Assert.Equal(42f, port.armorIndicator.Value);

        // 30 damage from 100 armor leaves 70, so after a frame both the overhead bar and the
        // team-list bar fill to 0.7.
        enemy.TakeDamage(30f);
        Host.Step(Frame);
        Assert.Equal(70f, enemy.UnitStats.CurrentArmor);
        Assert.Equal(0.7f, enemy.ArmorIndicator.indicator.fillAmount, 3);
        Assert.Equal(0.7f, enemy.ingameTankInfo.indicator.fillAmount, 3);

        // Reaching zero armor sinks the ship at once: it is flagged destroyed, deactivated and
        // counted as one task action.
        enemy.TakeDamage(70f);
        Assert.True(enemy.IsDestroy);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.True(GameManager.instance.exlosionSnd.isPlaying);
        Assert.Equal(1, MissionManager.instance.TaskActionQuantity);

        // The port's last 42 armor triggers its destroyed effect and the second count, but the
        // building itself stays active about a second longer before disappearing.
        port.TakeDamage(42f);
        Assert.True(port.destroydEffect.activeSelf);
        Assert.Equal(2, MissionManager.instance.TaskActionQuantity);
        Run(1.1f);
        Assert.False(port.gameObject.activeSelf);
    }

    [Fact]
    public void StatsComeFromShipDataAndOnlyThePlayerGetsTheCrewBonuses()
    {
        Scenes.LoadBattlefield(BattleFieldType.One);
        var captain = Data.shipCrewData.shipCrewMembers[0].setup[0];
        // The captain is made current between loading the scene and its first frame, and the
        // player's stats then include the captain's bonuses.
        captain.unlock = captain.current = true;
        Host.Step(Frame);

        UnitStats stats = GameManager.instance.playerShip.UnitStats;
        // The player's 110 armor against the enemy bot's 100 shows the crew's +10 reaching only
        // the player; reload ends at 0.9 and current armor starts at the full 110.
        Assert.Equal(new[] { 110f, 13f, 4f, 30f, 400f, 110f }, new[] { stats.armor, stats.speed, stats.damageMachingun, stats.damageTorpedo, stats.detectRadius, stats.CurrentArmor });
        Assert.Equal(0.9f, stats.reload, 3);
        Assert.Equal(100f, Bots(Team.EnemyTeam)[0].UnitStats.armor);
    }

    [Fact]
    public void OnlyTheShipControlledByInputMovesAndFiresFromIt()
    {
        StartBattlefield(BattleFieldType.One);
        Freeze();
        GameShip player = GameManager.instance.playerShip;
        GameShip bot = Bots(Team.OurTeam)[0];
        Vector3 start = player.transform.position;
        Vector3 botStart = bot.transform.position;

        // Holding Vertical at 1 for 0.5 seconds moves the player 6 units forward, 12 units a
        // second, and holding Fire1 over that time yields exactly one torpedo, while the allied
        // bot stays where it was.
        Input.axes["Vertical"] = 1f;
        Input.axes["Fire1"] = 1f;
        Run(0.5f);

        Assert.Equal(6f, player.transform.position.z - start.z, 1);
        Assert.Single(Object.FindObjectsOfType<Torpedo>());
        Assert.Equal(botStart, bot.transform.position);
    }
}
