/*
 * Publishes itself as the static instance on Awake, then initializes its save data container.
 */
using UnityEngine;

public class DataContainer : MonoBehaviour
{
    public static DataContainer instance;

    public PlayerData playerData;
    public SaveDataContainer SaveData;

    protected void Awake()
    {
        instance = this;
        SaveData.Init();
    }

    void Update()
    {

    }
}
