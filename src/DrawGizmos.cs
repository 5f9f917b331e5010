/*
 * Scene component whose Start and Update methods contain no code.
 */
using UnityEngine;

public class DrawGizmos : MonoBehaviour {

    void Start () {
		
	}
	
	void Update () {

    }
}
