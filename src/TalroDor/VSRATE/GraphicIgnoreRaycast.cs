/*
 * Raycast filter that always returns false, so this graphic never blocks UI raycasts.
 */
using UnityEngine;
namespace TalroDor.VSRATE 
{
	public class GraphicIgnoreRaycast : MonoBehaviour , ICanvasRaycastFilter{

		public bool IsRaycastLocationValid (Vector2 screenPoint, Camera eventCamera)
		{
			 print("screenPoint = " + screenPoint);
			return false;
		}
	}

}
