/*
 * Asset created from the Data menu that holds the list of missions.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MissionData", menuName = "Data/MissionData")]
public class MissionData : ScriptableObject {

    [SerializeField]
    public Mission[] missions;

    void Start () {
		
	}
	
	void Update () {
		
	}
}
