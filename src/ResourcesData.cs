/*
 * Asset of sound clips and particle prefabs, reached through a lazily loaded static Instance.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ResourcesData", menuName = "Data/ResourcesData")]
public class ResourcesData : ScriptableObject
{
    public static ResourcesData instance;

    [Header("Sounds")]
    public AudioClip fireMachingunSoundClip;
    public AudioClip fireTorpedoSoundClip;
    [Header("Particles")]
    public GameObject machingunFire;
    public GameObject torpedoFire;


    public static ResourcesData Instance
    {
        get
        {
            // Loads from Resources path Data/ResourcesData on first access; if no asset loads,
            // instance stays null and the next access tries again.
            if (instance == null)
            {
                instance = Resources.Load("Data/ResourcesData") as ResourcesData;
            }
            return instance;
        }
    }
}
