using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The battle's HUD: the team rows, the helper line, and the win and lose screens.
/// </summary>
public class GuiManager : MonoBehaviour
{
    public static GuiManager instance;

    [Header("Teams")]
    public IngameTankInfo ingameTankInfoLeft;
    public IngameTankInfo ingameTankInfoRight;
    public Transform leftTeamContainer;
    public Transform rightTeamContainer;

    [Header("Screens")]
    public Text reward;
    public GameObject helper;
    public Text helperText;
    /// <summary>
    /// Seconds the helper shows before it hides.
    /// </summary>
    public float helperTime = 3f;
    public GameObject winScreen;
    public GameObject loseScreen;

    void Awake()
    {
        instance = this;
    }

    public void SetHelper(string text)
    {
        helperText.text = text;
        helper.SetActive(true);
        Invoke("HideHelper", helperTime);
    }

    void HideHelper()
    {
        helper.SetActive(false);
    }
}
