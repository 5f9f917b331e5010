/*
 * Runs a popup for browsing the setups of one crew member type, buying locked setups with gold and
 * choosing which setup is current. On enable it picks the first crew member whose type matches
 * currentCrewMemberType, rewires every button and shows setup 0. The arrow buttons move an index
 * that SetCurrentInfo uses to redraw the name, the three bonus values and icons, the price and
 * which buttons are visible. Buying takes gold from MenuManager's player data, unlocks and selects
 * the setup, redraws the popup and saves through DataContainer. Selecting clears the current flag
 * on all of this member's setups, sets it on the shown one, then asks the scene's UpgradeMaster to
 * refresh.
 */
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

public class BuyCrewMemberPopup : MonoBehaviour
    {
    [Header("Crew popup")]
    public Button leftButton;
    public Button rightButton;
    /// <summary>
    /// Must be set before the popup is enabled, because OnEnable looks the member up by this type;
    /// First throws InvalidOperationException if no crew member has it.
    /// </summary>
    public CrewData.ShipCrewMember.ShipCrewMemberType currentCrewMemberType;
    public Button cancelButton;
    public Button buyButton;
    public Button selectButton;
    public Text price;
    public Text nameMember;
    public Image bonusIcon1;
    public Image bonusIcon2;
    public Image bonusIcon3;
    public Text bonusValue1;
    public Text bonusValue2;
    public Text bonusValue3;
    public Image avatar;
    public Sprite[] avatarSprites;

    /// <summary>
    /// Index into setUps of the setup being shown. It is reset to 0 on every enable, so the popup
    /// always reopens on the first setup.
    /// </summary>
    int currentMemberInfo;
    CrewData.ShipCrewMember crewMember;
    CrewData.ShipCrewMember.SetUp[] setUps;

    void Start()
        {

        }

    private void OnEnable()
        {
        currentMemberInfo = 0;

        crewMember = DataContainer.instance.playerData.shipCrewData.shipCrewMembers.First(x => x.shipMemberType == currentCrewMemberType);

        setUps = crewMember.setup;

        // Listeners are cleared before being added because OnEnable runs on every reopen. Without
        // this, each reopen would stack another copy of each handler, and one click would buy or
        // select several times.
        buyButton.onClick.RemoveAllListeners();
        cancelButton.onClick.RemoveAllListeners();
        selectButton.onClick.RemoveAllListeners();
        rightButton.onClick.RemoveAllListeners();
        leftButton.onClick.RemoveAllListeners();

        rightButton.onClick.AddListener(() =>
        {
            MoveRight();
        });


        leftButton.onClick.AddListener(() =>
        {
            MoveLeft();
        });

        cancelButton.onClick.AddListener(() =>
        {
            ClosePopup();
        });

        buyButton.onClick.AddListener(() =>
        {
            BuyMember();
        });

        // Select closes the popup right away. Buy does not, so after a purchase the popup stays
        // open and now shows the select button.
        selectButton.onClick.AddListener(() =>
        {
            SelectMember();
            ClosePopup();
        });

        SetCurrentInfo(currentMemberInfo);

        Debug.Log("!!!!!!!!!!!!!!!!");
        avatar.overrideSprite = crewMember.avatar;
        }

    void BuyMember()
        {
        // The check is inclusive, so a price of 100 with 100 gold succeeds and leaves 0. With too
        // little gold nothing happens at all.
        if (setUps[currentMemberInfo].price <= MenuManager.instance.playerData.gold)
            {
            MenuManager.instance.playerData.gold -= setUps[currentMemberInfo].price;
            MenuManager.instance.UpdateGoldLabels();
            // This runs before unlock is set, so the helper sees the state from before the
            // purchase. It therefore fires only on the first setup ever unlocked.
            TryToShowHelper();
            setUps[currentMemberInfo].unlock = true;
            SelectMember();
            SetCurrentInfo(currentMemberInfo);
            DataContainer.instance.SaveData.Save();
            }
        }

    /// <summary>
    /// Stops at the first unlocked setup of any crew member and reaches SetHelper only when no
    /// setup anywhere is unlocked.
    /// </summary>
    void TryToShowHelper()
        {
        foreach (var shipCrewMember in DataContainer.instance.playerData.shipCrewData.shipCrewMembers)
            {
            foreach (var setUp in shipCrewMember.setup)
                {
                if (setUp.unlock)
                    {
                    return;
                    }
                }
            }

        MenuManager.instance.SetHelper("A new pair of hands is always useful!");
        }

    /// <summary>
    /// Keeps one current setup per crew member by clearing all flags first. It does not check
    /// unlock itself; the select button is visible only for unlocked setups, and BuyMember unlocks
    /// before it calls this.
    /// </summary>
    void SelectMember()
        {
        foreach (var setUp in setUps)
            {
            setUp.current = false;
            }

        setUps[currentMemberInfo].current = true;

        // FindObjectOfType returns null when no active UpgradeMaster exists, and the call on it
        // then throws NullReferenceException.
        FindObjectOfType<UpgradeMaster>().UpdateMembersInfo();
        }

    void ClosePopup()
        {
        Debug.Log("CLOSE POPUP");
        gameObject.SetActive(false);
        }

    /// <summary>
    /// The parameter hides the field of the same name; every caller passes the field.
    /// </summary>
    void SetCurrentInfo(int currentMemberInfo)
        {
        // Types other than these three leave the name label with its previous text.
        switch (crewMember.shipMemberType)
            {
            case CrewData.ShipCrewMember.ShipCrewMemberType.Captain:
                nameMember.text = "CAPTAIN " + setUps[currentMemberInfo].memberName.ToUpper();
                break;
            case CrewData.ShipCrewMember.ShipCrewMemberType.FirstOfficer:
                nameMember.text = "FIRST OFFICER " + setUps[currentMemberInfo].memberName.ToUpper();
                break;
            case CrewData.ShipCrewMember.ShipCrewMemberType.SecondOfficer:
                nameMember.text = "SECOND OFFICER " + setUps[currentMemberInfo].memberName.ToUpper();
                break;
            default:
                break;
            }

        // Each setup must have at least three bonuses, or these indexes throw
        // IndexOutOfRangeException.
        bonusValue1.text = "+" + setUps[currentMemberInfo].bonus[0].bonusValue;
        bonusValue2.text = "+" + setUps[currentMemberInfo].bonus[1].bonusValue;

        // A negative number already prints its own minus sign, so "+" is added only for zero or
        // more: 5 gives "+5", 0 gives "+0", -3 gives "-3".
        if (setUps[currentMemberInfo].bonus[2].bonusValue >= 0)
            {
            bonusValue3.text = "+";
            }
        else
            {
            bonusValue3.text = string.Empty;
            }

        bonusValue3.text += setUps[currentMemberInfo].bonus[2].bonusValue;
       
        // An unlocked setup shows only the select button; a locked one shows buy, cancel and the
        // price.
        selectButton.gameObject.SetActive(setUps[currentMemberInfo].unlock);
        buyButton.gameObject.SetActive(!setUps[currentMemberInfo].unlock);
        cancelButton.gameObject.SetActive(!setUps[currentMemberInfo].unlock);
        price.gameObject.SetActive(!setUps[currentMemberInfo].unlock);

        // The arrows are hidden at the ends. With 3 setups, index 0 shows only right and index 2
        // only left; with a single setup both are hidden.
        leftButton.gameObject.SetActive(currentMemberInfo > 0);
        rightButton.gameObject.SetActive(currentMemberInfo < setUps.Length - 1);

        SetIcons(crewMember);

        price.text = setUps[currentMemberInfo].price.ToString();
        }

    void MoveLeft()
        {
        // This clamp keeps the index in range even if MoveLeft is called while the button is
        // hidden.
        if (currentMemberInfo > 0)
            {
            currentMemberInfo--;
            }

        SetCurrentInfo(currentMemberInfo);
        }

    void MoveRight()
        {
        if (currentMemberInfo < setUps.Length - 1)
            {
            currentMemberInfo++;
            }

        SetCurrentInfo(currentMemberInfo);
        }

    /// <summary>
    /// Reads the setup at the field currentMemberInfo from the member passed in. Callers pass the
    /// field crewMember, so this matches what SetCurrentInfo shows.
    /// </summary>
    void SetIcons(CrewData.ShipCrewMember crewMember)
        {
        int i = 0;
        // Declared outside the loop, so a bonus type the switch doesn't handle keeps the previous
        // bonus's sprite, or null if it is the first bonus.
        Sprite currentSprite = null;
        foreach (var bonus in crewMember.setup[currentMemberInfo].bonus)
            {
            switch (bonus.bonusType)
                {
                // The icon order in MenuManager.bonusIcons is armor 0, speed 1, machine gun 2,
                // torpedo 3, reload 4, detect radius 5, so that array needs at least six entries.
                case CrewData.Bonus.BonusType.armor:
                    currentSprite = MenuManager.instance.bonusIcons[0];
                    break;
                case CrewData.Bonus.BonusType.damageMachingun:
                    currentSprite = MenuManager.instance.bonusIcons[2];
                    break;
                case CrewData.Bonus.BonusType.damageTorpedo:
                    currentSprite = MenuManager.instance.bonusIcons[3];
                    break;
                case CrewData.Bonus.BonusType.speed:
                    currentSprite = MenuManager.instance.bonusIcons[1];
                    break;
                case CrewData.Bonus.BonusType.reload:
                    currentSprite = MenuManager.instance.bonusIcons[4];
                    break;
                case CrewData.Bonus.BonusType.detectRadius:
                    currentSprite = MenuManager.instance.bonusIcons[5];
                    break;
                default:
                    break;
                }

            // Only the first three bonuses get an icon; any later ones are looped over and
            // ignored.
            if (i == 0)
                {
                bonusIcon1.overrideSprite = currentSprite;
                }
            else if(i == 1)
                {
                bonusIcon2.overrideSprite = currentSprite;
                }
            else if(i == 2)
                {
                bonusIcon3.overrideSprite = currentSprite;
                }

            i++;
            }
        }
    }
