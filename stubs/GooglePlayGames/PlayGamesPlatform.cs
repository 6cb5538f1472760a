// Stand-in for the Google Play Games plug-in: local sign-in and leaderboards kept in PlayerPrefs.
using System;
using System.Globalization;
using UnityEngine;

namespace GooglePlayGames {

	public class PlayGamesPlatform {
		static PlayGamesPlatform instance;
		public static PlayGamesPlatform Instance {
			get { if (instance == null) instance = new PlayGamesPlatform(); return instance; }
		}

		bool signedIn;
		string defaultLeaderboard = "";

		/// <summary>
		/// Here sign-in succeeds whenever the network is reachable and calls back at once, unlike
		/// the real plug-in, which signs in through Google Play services asynchronously.
		/// </summary>
		public void Authenticate(Action<bool> callback) {
			signedIn = Application.internetReachability != NetworkReachability.NotReachable;
			Console.WriteLine(signedIn ? "signin ok" : "signin failed");
			if (callback != null) callback(signedIn);
		}

		static long Best(string leaderboardId) {
			string s = PlayerPrefs.GetString("gpgs.best." + leaderboardId, "");
			return s == "" ? -1 : long.Parse(s, CultureInfo.InvariantCulture);
		}

		public void ReportScore(long score, string leaderboardId, Action<bool> callback) {
			if (signedIn) {
				Console.WriteLine("leaderboard report " + leaderboardId + " " + score);
				if (score > Best(leaderboardId))
					PlayerPrefs.SetString("gpgs.best." + leaderboardId, score.ToString(CultureInfo.InvariantCulture));
			}
			if (callback != null) callback(signedIn);
		}

		public void SetDefaultLeaderboardForUI(string leaderboardId) { defaultLeaderboard = leaderboardId; }

		public void ShowLeaderboardUI() {
			long best = Best(defaultLeaderboard);
			Console.WriteLine("leaderboard " + defaultLeaderboard + (best < 0 ? " empty" : " best " + best));
		}
	}
}
