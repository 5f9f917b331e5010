/*
 * Works the captain crew popup in the menu scene by invoking its buttons' onClick handlers,
 * checking what it shows, what buying and selecting change, and what the save carries into the
 * next scene load. OpenCaptain loads the menu, lets one frame pass and shows the first popup;
 * Captains is the setup array of the first crew member, which that popup pages through.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : SceneTest
{
    static BuyCrewMemberPopup OpenCaptain()
    {
        Scenes.LoadMenu();
        Host.Step(Frame);
        // popups[0] is the captain popup; popups[2] shows a second-officer setup.
        BuyCrewMemberPopup popup = Scenes.popups[0];
        popup.gameObject.SetActive(true);
        return popup;
    }

    static CrewData.ShipCrewMember.SetUp[] Captains
    {
        get { return Data.shipCrewData.shipCrewMembers[0].setup; }
    }

    [Fact]
    public void BrowsingShowsEachSetupWithItsBonusesIconsAndPrice()
    {
        BuyCrewMemberPopup popup = OpenCaptain();
        var icons = MenuManager.instance.bonusIcons;

        Assert.Equal("CAPTAIN PETROV", popup.nameMember.text);
        // The first setup shows three bonuses, each with its icon from bonusIcons, and a price of
        // 100.
        Assert.Equal(new[] { "+10", "+1", "-0.1" }, new[] { popup.bonusValue1.text, popup.bonusValue2.text, popup.bonusValue3.text });
        Assert.Equal(new[] { icons[0], icons[1], icons[4] }, new[] { popup.bonusIcon1.overrideSprite, popup.bonusIcon2.overrideSprite, popup.bonusIcon3.overrideSprite });
        Assert.Equal("100", popup.price.text);
        // At the first setup the left button is hidden, and a locked setup offers buy rather than
        // select.
        Assert.False(popup.leftButton.gameObject.activeSelf);
        Assert.True(popup.buyButton.gameObject.activeSelf);
        Assert.False(popup.selectButton.gameObject.activeSelf);

        // Unlocking the second setup before paging to it switches the popup from buy to select.
        Captains[1].unlock = true;
        popup.rightButton.onClick.Invoke();
        Assert.Equal("CAPTAIN ORLOV", popup.nameMember.text);
        Assert.Equal("+0", popup.bonusValue3.text);
        Assert.True(popup.leftButton.gameObject.activeSelf);
        Assert.True(popup.selectButton.gameObject.activeSelf);
        Assert.False(popup.buyButton.gameObject.activeSelf);

        // Paging right once more reaches the last setup, where the right button hides.
        popup.rightButton.onClick.Invoke();
        Assert.False(popup.rightButton.gameObject.activeSelf);

        Scenes.popups[2].gameObject.SetActive(true);
        Assert.Equal("SECOND OFFICER PETROV", Scenes.popups[2].nameMember.text);
    }

    [Fact]
    public void BuyingTakesTheGoldUnlocksSelectsAndSavesOnlyWhenAffordable()
    {
        BuyCrewMemberPopup popup = OpenCaptain();

        // Buying the first setup with 300 gold spends its 100 price, updates every gold label,
        // unlocks it, makes it current, shows the helper and writes the save file.
        popup.buyButton.onClick.Invoke();
        Assert.Equal(200f, Data.gold);
        Assert.All(MenuManager.instance.goldLabels, x => Assert.Equal("200", x.text));
        Assert.True(Captains[0].unlock && Captains[0].current);
        Assert.True(MenuManager.instance.helper.activeSelf);
        Assert.True(File.Exists(SaveFile));

        // With 200 gold left, buying the next setup changes neither the gold nor its lock.
        popup.rightButton.onClick.Invoke();
        popup.buyButton.onClick.Invoke();
        Assert.Equal(200f, Data.gold);
        Assert.False(Captains[1].unlock);

        MenuManager.instance.helper.SetActive(false);
        // With enough gold the purchase goes through and moves current from the first setup to the
        // second, without showing the helper again.
        Data.gold = 1000f;
        popup.buyButton.onClick.Invoke();
        Assert.True(Captains[1].current && !Captains[0].current);
        Assert.False(MenuManager.instance.helper.activeSelf);
    }

    [Fact]
    public void SelectingMakesTheSetupTheOnlyCurrentOneAndClosesThePopup()
    {
        BuyCrewMemberPopup popup = OpenCaptain();
        Captains[0].unlock = Captains[0].current = true;
        Captains[1].unlock = true;

        popup.rightButton.onClick.Invoke();
        popup.selectButton.onClick.Invoke();

        // Selecting leaves exactly one current setup and shows its name in the upgrade screen's
        // first member label.
        Assert.Equal(new[] { false, true, false }, Captains.Select(x => x.current));
        Assert.Equal("Orlov", Object.FindObjectOfType<UpgradeMaster>().memberNames[0].text);
        Assert.False(popup.gameObject.activeSelf);
    }

    [Fact]
    public void TheSavedGameLoadsIntoTheNextScene()
    {
        OpenCaptain();
        Assert.Equal(300f, Data.gold);
        Assert.False(Data.missionData.missions[5].Unlock);

        Scenes.popups[0].buyButton.onClick.Invoke();
        Data.missionData.missions[5].Unlock = true;
        // The purchase and a mission unlock are saved, then the menu is loaded again to read them
        // back; mission 6 stays locked, and ship data is still there after the reload.
        DataContainer.instance.SaveData.Save();

        Scenes.LoadMenu();
        Assert.Equal(200f, Data.gold);
        Assert.True(Data.missionData.missions[5].Unlock);
        Assert.False(Data.missionData.missions[6].Unlock);
        Assert.True(Captains[0].unlock && Captains[0].current);
        Assert.False(Captains[1].unlock);
        Assert.Equal(100f, Data.shipData.ships[0].armor);
        Assert.NotNull(Data.shipData.ships[0].tankSprite);
    }
}
