/*
 * Runs a battlefield with a bot's StatePatternEnemy switched on and checks its patrol, chase,
 * attack and give-up behavior by moving ships by hand between frames. Hunt sets up one ally bot as
 * the hunter and the first enemy bot as its target, and all checks measure straight-line distances
 * between their transforms.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Team = ShipProps.AllyType;

public class BotTests : SceneTest
{
    /// <summary>
    /// Straight-line distance between the two components' game objects.
    /// </summary>
    static float Distance(Component a, Component b)
    {
        return Vector3.Distance(a.transform.position, b.transform.position);
    }

    /// <summary>
    /// A battlefield where only one ally bot's AI runs, with an enemy bot as its prey.
    /// </summary>
    static StatePatternEnemy Hunt(out GameShip hunter, out GameShip prey)
    {
        StartBattlefield(BattleFieldType.One);
        Freeze();
        hunter = Bots(Team.OurTeam)[0];
        prey = Bots(Team.EnemyTeam)[0];
        var ai = hunter.GetComponent<StatePatternEnemy>();
        ai.enabled = true;
        return ai;
    }

    [Fact]
    public void PatrolGoesThroughTheWaypointsInTurnAndAWaitingBotHoldsItsPlace()
    {
        StartBattlefield(BattleFieldType.One);
        // Enemies are switched off so nothing interrupts the patrol.
        foreach (var enemy in Bots(Team.EnemyTeam))
        {
            enemy.gameObject.SetActive(false);
        }
        GameShip bot = Bots(Team.OurTeam)[0];
        GameShip waiting = Bots(Team.OurTeam)[1];
        // The second bot is told to wait before the first frame, and its position afterward must
        // not change.
        waiting.GetComponent<StatePatternEnemy>().wait = true;
        Host.Step(Frame);
        Vector3 held = waiting.transform.position;
        var wayPoints = bot.GetComponent<StatePatternEnemy>().wayPoints;
        // The waypoints are the scene's GameGroundUnit transforms, in the order FindObjectsOfType
        // returns them.
        Assert.Equal(Object.FindObjectsOfType<GameGroundUnit>().Select(x => x.transform), wayPoints);

        float before = Distance(bot, wayPoints[0]);
        Run(2f);
        Assert.True(Distance(bot, wayPoints[0]) < before - 20f);
        Assert.Equal(held, waiting.transform.position);

        // Placing the bot on the first waypoint makes it head for the second one next.
        bot.transform.position = wayPoints[0].position;
        Host.Step(Frame);
        before = Distance(bot, wayPoints[1]);
        Run(3f);
        Assert.True(Distance(bot, wayPoints[1]) < before - 20f);
    }

    [Fact]
    public void ABotChasesTheOtherTeamToItsStoppingDistanceThenAttacks()
    {
        StatePatternEnemy ai = Hunt(out GameShip hunter, out GameShip prey);
        ai.stoppingDistance = 100f;
        prey.transform.position = hunter.transform.position + new Vector3(0f, 0f, 300f);

        Host.Step(Frame);
        Assert.IsType<ChaseState>(ai.currentState);
        Assert.Same(prey, ai.chaseTarget);
        Run(1f);
        Assert.True(Distance(hunter, prey) < 295f);

        // Frames are stepped until the chase ends, capped at 1000 so a bot that never arrives
        // fails the assertion instead of looping forever.
        for (int i = 0; i < 1000 && ai.currentState is ChaseState; i++)
        {
            Host.Step(Frame);
        }
        Assert.IsType<AttackState>(ai.currentState);
        Assert.True(Distance(hunter, prey) <= 100f);
        Run(2f);
        Assert.True(prey.UnitStats.CurrentArmor < 100f);
    }

    [Fact]
    public void ABotGoesBackToPatrolWhenItsTargetGetsAwayOrSinks()
    {
        StatePatternEnemy ai = Hunt(out GameShip hunter, out GameShip prey);
        Vector3 near = hunter.transform.position + new Vector3(0f, 0f, 300f);

        // At 300 units with the default stopping distance, two frames are enough to reach
        // AttackState.
        prey.transform.position = near;
        Host.Step(Frame);
        Host.Step(Frame);
        Assert.IsType<AttackState>(ai.currentState);
        // Pushing the prey 2000 units further away makes the bot drop it within a single frame.
        prey.transform.position = near + new Vector3(0f, 0f, 2000f);
        Host.Step(Frame);
        Assert.IsType<PatrolState>(ai.currentState);

        prey.transform.position = near;
        Host.Step(Frame);
        Assert.IsNotType<PatrolState>(ai.currentState);
        // Sinking the target also sends the bot back to patrol on the next frame.
        prey.TakeDamage(1000f);
        Host.Step(Frame);
        Assert.IsType<PatrolState>(ai.currentState);
    }
}
