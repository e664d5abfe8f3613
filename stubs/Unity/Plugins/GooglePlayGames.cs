// Stand-in for the Google Play Games plugin for Unity (GooglePlayGames, GooglePlayGames.BasicApi) and the
// one member of UnityEngine.SocialPlatforms it hands out (ILocalUser.authenticated).
// Sign-in succeeds at once for a local player; leaderboards are not shown, only logged.
// Test-readable state: PlayGamesPlatform.ReportedScores (static), PlayGamesPlatform.Instance.localUser.authenticated.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		bool authenticated { get; }
	}
}

namespace GooglePlayGames.BasicApi {
	public struct PlayGamesClientConfiguration {
		public class Builder {
			public PlayGamesClientConfiguration Build() {
				return new PlayGamesClientConfiguration();
			}
		}
	}
}

namespace GooglePlayGames {
	using GooglePlayGames.BasicApi;

	public class PlayGamesPlatform {
		class LocalUser : ILocalUser {
			public bool authenticated { get; set; }
		}

		static PlayGamesPlatform instance = new PlayGamesPlatform();

		// Every score reported, in order.
		public static List<long> ReportedScores = new List<long>();

		LocalUser user = new LocalUser();

		public static PlayGamesPlatform Instance {
			get { return instance; }
		}

		public static bool DebugLogEnabled { get; set; }

		public ILocalUser localUser {
			get { return user; }
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) {
		}

		public static PlayGamesPlatform Activate() {
			return instance;
		}

		public void Authenticate(Action<bool> callback, bool silent) {
			user.authenticated = true;
			callback(true);
		}

		public void SignOut() {
			user.authenticated = false;
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			ReportedScores.Add(score);
			callback(true);
		}

		public void ShowLeaderboardUI() {
			Debug.Log("ShowLeaderboardUI");
		}
	}
}
