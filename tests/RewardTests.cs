/*
 * Drives loaded scenes frame by frame to check that an ad doubles a win reward once, that a hidden
 * win screen pays nothing, and that the rating window toggles, closes and puts the clicked stars
 * into the email link. Each test loads a scene, steps one frame, acts through button onClick
 * handlers, then checks gold, UI text, the save file and Application.openedURL.
 */
using System;
using System.IO;
using System.Linq;
using TalroDor.VSRATE;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Team = ShipProps.AllyType;

public class RewardTests : SceneTest
{
    /// <summary>
    /// Fires the Button handler on the first active object of type T found in the scene.
    /// </summary>
    static void Click<T>() where T : Component
    {
        Object.FindObjectOfType<T>().GetComponent<Button>().onClick.Invoke();
    }

    [Fact]
    public void TheAdDoublesTheRewardOnceCountingUpWhilePaused()
    {
        StartMission(0);
        // Bots are frozen so the targets die only from the damage applied below.
        Freeze();
        foreach (var target in MissionManager.instance.currentGameMission.targets.ToList())
        {
            target.TakeDamage(1000f);
        }
        Button button = GuiManager.instance.winScreen.GetComponent<WinScreen>().doubleRewardButton;
        Assert.True(button.gameObject.activeSelf);
        Assert.Equal(350f, Data.gold);

        // Gold goes from 350 to 400, adding 50, while the on-screen reward counts up to 100.
        button.onClick.Invoke();
        Assert.False(button.gameObject.activeSelf);
        Assert.Equal(400f, Data.gold);
        // With 0.05-second frames, 0.5 seconds is 10 steps and the counter is partway; 30 steps in
        // all reach 100.
        Run(0.5f);
        Assert.InRange(int.Parse(GuiManager.instance.reward.text), 1, 99);
        Run(1f);
        Assert.Equal("100", GuiManager.instance.reward.text);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("\"gold\":400", File.ReadAllText(SaveFile));

        // A second ad completion after the button is hidden leaves gold unchanged.
        MIBEVO_Show.Instance.ShowIncentivized();
        Assert.Equal(400f, Data.gold);
    }

    [Fact]
    public void ABattlefieldWinDoublesToOneHundredTwentyAndAClosedScreenPaysNothing()
    {
        StartBattlefield(BattleFieldType.One);
        Freeze();
        foreach (var enemy in Bots(Team.EnemyTeam))
        {
            enemy.TakeDamage(1000f);
        }
        GameObject screen = GuiManager.instance.winScreen;

        screen.SetActive(false);
        // With the win screen inactive, ad completion leaves gold at 360.
        MIBEVO_Show.Instance.ShowIncentivized();
        Assert.Equal(360f, Data.gold);

        screen.SetActive(true);
        screen.GetComponent<WinScreen>().doubleRewardButton.onClick.Invoke();
        Run(1.5f);
        // 420 minus 360 is 60 paid, while the text shows 120.
        Assert.Equal(420f, Data.gold);
        Assert.Equal("120", GuiManager.instance.reward.text);
    }

    [Fact]
    public void TheRatingWindowShowsHidesAndCloses()
    {
        Scenes.LoadMenu();
        Host.Step(Frame);
        Text label = Object.FindObjectOfType<ButtonShowRatingWindows>().text;

        Click<ButtonShowRatingWindows>();
        Host.Step(Frame);
        Assert.True(RateUsManager.RateUsIsVisible());
        Assert.Equal("Hide Rating Windows", label.text);

        Click<ButtonShowRatingWindows>();
        Host.Step(Frame);
        Assert.False(RateUsManager.RateUsIsVisible());
        Assert.Equal("Show Rating Windows", label.text);

        Click<ButtonShowRatingWindows>();
        Click<ButtonClose>();
        Assert.False(RateUsManager.RateUsIsVisible());
    }

    [Fact]
    public void TheClickedStarsAreTheRatingThatTheEmailCarries()
    {
        Scenes.LoadMenu();
        Host.Step(Frame);
        Click<ButtonShowRatingWindows>();
        StarsManager stars = Object.FindObjectOfType<StarsManager>();

        // Index 2 is the third star, so the first three turn opaque and the email reports 3 stars.
        stars.stars[2].GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { 1f, 1f, 1f, 0f, 0f }, stars.stars.Select(x => x.GetComponent<Image>().color.a));

        Click<ButtonRateUs>();
        Assert.Equal("market://details?id=naval.battle", Application.openedURL);
        Click<ButtonSendEmail>();
        Assert.StartsWith("mailto:support@naval.battle?", Application.openedURL);
        Assert.Contains("rating: 3 stars", Uri.UnescapeDataString(Application.openedURL));
    }
}
