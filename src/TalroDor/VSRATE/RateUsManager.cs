using System;
using UnityEngine;

namespace TalroDor.VSRATE
{
	/// <summary>
	/// The rate-us window: its buttons call these statics to show or hide it, open the store page,
	/// or write an email that carries the rating StarsManager reported.
	/// </summary>
	public class RateUsManager : MonoBehaviour {

		public GameObject rateUsWindow;
		public string storeURL;
		public string email;

		static RateUsManager instance;
		static int rating;

		void Awake () {
			instance = this;
		}

		void OnEnable () {
			StarsManager.onNewratingEvent += OnNewRating;
		}

		void OnDisable () {
			StarsManager.onNewratingEvent -= OnNewRating;
		}

		/// <summary>
		/// index is StarsManager's zero-based star, so the rating is one more.
		/// </summary>
		void OnNewRating (int index) {
			rating = index + 1;
		}

		public static void ShowRateUs (bool show) {
			instance.rateUsWindow.SetActive(show);
		}

		public static bool RateUsIsVisible () {
			return instance.rateUsWindow.activeSelf;
		}

		public static void HideRateUsWindows () {
			ShowRateUs(false);
		}

		public static void OpenRateUsURL () {
			Application.OpenURL(instance.storeURL);
		}

		public static void SendEmail () {
			Application.OpenURL("mailto:" + instance.email + "?subject=" + Uri.EscapeDataString("Rating")
				+ "&body=" + Uri.EscapeDataString("My rating: " + rating + " stars"));
		}
	}
}
