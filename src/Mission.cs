/*
 * Serializable description of one mission: name, type, reward, text, required action count and an
 * unlock flag.
 */
using System;

[Serializable]
public class Mission
{
    public string missionName;
    public MissionType missionType;
    public float reward;
    public string description;
    public int quantityActionRequired;
    /// <summary>
    /// Unity serialization skips private fields without SerializeField, so this flag is reached
    /// only through Unlock.
    /// </summary>
    private bool _unlock;

    public bool Unlock
    {
        get
        {
            return _unlock;
        }
        set
        {
            _unlock = value;
        }
    }

    public enum MissionType
    {
        CheckAllPoint,
        KillThemAll,
        KillThemAllInTime,
        Waves
    }
}
