using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu scene: the player's gold on its labels, the bonus icons of the crew shop and the
/// helper line.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public static MenuManager instance;

    public PlayerData playerData;
    /// <summary>
    /// One icon per CrewData.Bonus.BonusType, in its order.
    /// </summary>
    public Sprite[] bonusIcons;
    public Text[] goldLabels;
    public GameObject helper;
    public Text helperText;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        UpdateGoldLabels();
    }

    public void UpdateGoldLabels()
    {
        foreach (var label in goldLabels)
        {
            label.text = playerData.gold.ToString();
        }
    }

    public void SetHelper(string text)
    {
        helperText.text = text;
        helper.SetActive(true);
    }
}
