/*
 * Win panel that offers an incentivized ad through doubleRewardButton. OnEnable resets state,
 * shows the button only when MIBEVO_Show reports an ad available, and subscribes GiveReward to its
 * completion event, while OnDisable unsubscribes it. Clicking the button hides it and requests the
 * ad. GiveReward adds gold by game mode, saves, and starts a coroutine that counts the shown
 * reward up over money_anim_time seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WinScreen:MonoBehaviour
{
    public Button doubleRewardButton;
    bool rewardClicked;
    int reward;

    float money_anim_time = 1f;

    void Start()
    {
  
    }

    private void Update()
    {
        
    }

    public void OnEnable()
    {
        rewardClicked = false;
        reward = 0;
        doubleRewardButton.gameObject.SetActive(true);
        // Clears listeners so re-enabling the panel does not stack click handlers.
        doubleRewardButton.onClick.RemoveAllListeners();
        doubleRewardButton.gameObject.SetActive(MIBEVO_Show.IncentivizedAvailable);
        MIBEVO_Show.IncentivizedComplited += GiveReward;
        doubleRewardButton.onClick.AddListener(() => 
        {
            rewardClicked = true;
            MIBEVO_Show.Instance.ShowIncentivized();
            doubleRewardButton.gameObject.SetActive(false);
        });
    }

    public void OnDisable()
    {
        MIBEVO_Show.IncentivizedComplited -= GiveReward;
    }

    [ContextMenu("Double reward")]
    void GiveReward()
    {
        // Unsubscribing here means a second completion event while enabled pays nothing more.
        MIBEVO_Show.IncentivizedComplited -= GiveReward;

        switch (DataContainer.instance.playerData.currentGameMode)
        {
            case GameMode.Tutorial:
                
                break;
            case GameMode.Missions:

                DataContainer.instance.playerData.gold += DataContainer.instance.playerData.missionData.missions[DataContainer.instance.playerData.currentMission - 1].reward;
                // Gold rises by the mission reward once, but twice that amount is displayed, e.g.
                // 50 added shows 100.
                reward = (int)DataContainer.instance.playerData.missionData.missions[DataContainer.instance.playerData.currentMission - 1].reward * 2;
                break;
            case GameMode.Battlefield:

                DataContainer.instance.playerData.gold += 60f;
                reward = 120;
                break;
            case GameMode.Multiplayer:

                break;
            default:
                break;
        }
        // Tutorial and Multiplayer leave reward at 0, so no count-up runs.
        if (reward != 0)
        {
            StartCoroutine(cr_MoneyTick());
        }

        DataContainer.instance.SaveData.Save();
    }


    IEnumerator cr_MoneyTick()
    {
        float t = 0;
        int val_at_tick = 0;

        while (t < money_anim_time)
        {
            float percent = t / money_anim_time;

            val_at_tick = (int)(reward * percent);

            GuiManager.instance.reward.text = val_at_tick.ToString();

            // Unscaled time keeps the count running even when Time.timeScale is 0.
            t += Time.unscaledDeltaTime;
            yield return null;
        }

        // The loop exits before percent reaches 1, so this sets the exact total.
        GuiManager.instance.reward.text = reward.ToString();
    }
}
