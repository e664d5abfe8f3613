// Stand-in for Twitter Kit for Unity (TwitterKit.Unity): log-in and compose succeed at once, nothing is posted.
// Test-readable state: Twitter.Session (null until LogIn succeeds), Twitter.ComposedTexts (static).
using System;
using System.Collections.Generic;

namespace TwitterKit.Unity {
	public class TwitterSession {
	}

	public class ApiError {
		public string message;
	}

	public static class Twitter {
		// The text of every tweet composed, in order.
		public static List<string> ComposedTexts = new List<string>();

		static int lastTweetId;

		public static TwitterSession Session { get; private set; }

		public static void Init() {
		}

		public static void LogIn(Action<TwitterSession> successCallback, Action<ApiError> failureCallback) {
			Session = new TwitterSession();
			successCallback(Session);
		}

		public static void Compose(TwitterSession session, string imageUri, string text, string[] hashtags, Action<string> successCallback, Action<ApiError> failureCallback, Action cancelCallback) {
			ComposedTexts.Add(text);
			lastTweetId++;
			successCallback(lastTweetId.ToString());
		}
	}
}
