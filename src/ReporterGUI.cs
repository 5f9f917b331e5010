/*
 * Forwards OnGUI to the Reporter component on the same GameObject.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour
{

	private Reporter reporter;
	void Awake(){
   		reporter = this.gameObject.GetComponent<Reporter>();
	}
	
	void OnGUI(){
	    reporter.OnGUIDraw();
	}
}
