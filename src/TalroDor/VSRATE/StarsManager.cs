/*
 * Star rating widget. Awake hides every star, and a click on star num fills stars 0 to num, clears
 * the rest and raises a static event with num.
 */
using UnityEngine;
using UnityEngine.UI;
namespace TalroDor.VSRATE 
{
	public class StarsManager : MonoBehaviour {
	  
		public delegate void OnNewratingEventHandler (int index);
		public  static event OnNewratingEventHandler onNewratingEvent ;
		public GameObject[] stars;
		void Awake () {
			for (int i = 0; i < stars.Length; i++) {
				SetColorAlpha (stars [i], 0);
	
			}
		}

		
		public void OnClicked (int num) {

				// For example, num 2 fills three stars. num must be below stars.Length.
				for (int i = 0; i <= num; i++) {
					SetColorAlpha (stars [i], 1);
		
				}

				for (int i = num+1; i < stars.Length; i++) {
					SetColorAlpha (stars [i], 0);
				
				}
				if (onNewratingEvent != null) {
					onNewratingEvent (num);
				}
		
		}
	
	
		private void SetColorAlpha (GameObject obj, float alpha) {
		Color tempColor = obj.GetComponent<Image> ().color;
		tempColor.a = alpha;
		obj.GetComponent<Image> ().color = tempColor;
		}
		

	}
}
