/*
 * Scrolls the water texture offset over time, in edit mode too. offset = WaveSpeed × (time/20) ×
 * _WaveScale, with each part wrapped to [0,1). For example, time 40, speed 0.5 and scale 1 give
 * 1.0, which wraps to 0.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
    [ExecuteInEditMode]
	public class WaterBasic : MonoBehaviour
	{
		void Update ()
		{
			Renderer r = GetComponent<Renderer> ();
			if (!r)
				return;
	
			// Changing the shared material affects every renderer that uses it.
			Material mat = r.sharedMaterial;
			if (!mat)
				return;
	
			Vector4 wSpeed = mat.GetVector ("WaveSpeed");
			float wScale = mat.GetFloat ("_WaveScale");
			float t = (Time.time/20);
			Vector4 offsetClamped = wSpeed * (t*wScale);
			Vector4 offsetVector =
				new Vector4 (Mathf.Repeat (offsetClamped.x, 1.0f),
		             Mathf.Repeat (offsetClamped.y, 1.0f),
		             Mathf.Repeat (offsetClamped.z, 1.0f),
		             Mathf.Repeat (offsetClamped.w, 1.0f)
		            );
			mat.SetVector ("_WaveOffset", offsetVector);
		}
	}
	

}
