using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts the mode that the player data names, keeps the ships of the battle, and ends the battle
/// with Win or Lose.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public GameShip playerShip;
    public List<GameShip> allGameShips = new List<GameShip>();
    public List<GameObject> shipsPrefabs;
    public AudioSource exlosionSnd;

    [Header("Camera")]
    public Camera mainCamera;
    public Vector3 cameraOffset = new Vector3(0f, 60f, -80f);

    Transform _cameraTarget;
    bool _gameOver;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        switch (DataContainer.instance.playerData.currentGameMode)
        {
            case GameMode.Missions:
                MissionManager.instance.Init();
                break;
            case GameMode.Battlefield:
                BattlefieldManager.instance.Init();
                break;
            default:
                break;
        }
    }

    void Update()
    {
        if (_cameraTarget != null)
        {
            mainCamera.transform.position = _cameraTarget.position + cameraOffset;
            mainCamera.transform.LookAt(_cameraTarget.position);
        }
    }

    public void SetCamera(GameObject target)
    {
        _cameraTarget = target.transform;
    }

    /// <summary>
    /// Pays the reward (a mission's own, or 60 gold on a battlefield), saves and pauses the game,
    /// and shows the win screen. A mission also unlocks the next one and moves currentMission on,
    /// so WinScreen finds the won mission at currentMission - 1.
    /// </summary>
    public void Win()
    {
        if (_gameOver)
        {
            return;
        }

        _gameOver = true;
        PlayerData playerData = DataContainer.instance.playerData;
        float reward = 60f;

        if (playerData.currentGameMode == GameMode.Missions)
        {
            reward = playerData.missionData.missions[playerData.currentMission].reward;
            playerData.currentMission++;

            if (playerData.currentMission < playerData.missionData.missions.Length)
            {
                playerData.missionData.missions[playerData.currentMission].Unlock = true;
            }
        }

        playerData.gold += reward;
        GuiManager.instance.reward.text = reward.ToString();
        DataContainer.instance.SaveData.Save();
        Debug.Log("Win: " + reward + " gold");

        Time.timeScale = 0f;
        GuiManager.instance.winScreen.SetActive(true);
    }

    public void Lose()
    {
        if (_gameOver)
        {
            return;
        }

        _gameOver = true;
        Debug.Log("Lose");
        GuiManager.instance.loseScreen.SetActive(true);
    }
}
