// Stand-in for the Facebook SDK's FB (Facebook Unity SDK 6.x): init, log-in, log-out and Graph API calls, answered here without a network.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Facebook {
	public static class FB {
		const string NotAvailable = "Facebook is not available here";

		static bool isLoggedIn;
		static string testUserId;
		static Dictionary<string, string> testAnswers = new Dictionary<string, string>();
		static bool testHoldLogin;
		static FacebookDelegate waitingLogin;

		public static bool IsLoggedIn {
			get { return isLoggedIn; }
		}

		public static void Init (InitDelegate onInitComplete, HideUnityDelegate onHideUnity) {
			if (onInitComplete != null) {
				onInitComplete();
			}
		}

		/// <summary>
		/// The scope is ignored here; the SDK asks the user for these permissions in its log-in
		/// dialog.
		/// </summary>
		public static void Login (string scope, FacebookDelegate callback) {
			if (testHoldLogin) {
				waitingLogin = callback;
				return;
			}
			AnswerLogin(callback);
		}

		static void AnswerLogin (FacebookDelegate callback) {
			FBResult result;
			if (testUserId == null) {
				result = new FBResult(string.Empty, NotAvailable);
			} else {
				isLoggedIn = true;
				result = new FBResult(JsonSerializer.Serialize(new Dictionary<string, object> { { "is_logged_in", true }, { "user_id", testUserId } }));
			}
			if (callback != null) {
				callback(result);
			}
		}

		public static void Logout () {
			isLoggedIn = false;
		}

		public static void API (string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData) {
			Answer(query, callback);
		}

		/// <summary>
		/// Here method and formData are ignored, and the answer depends only on the query.
		/// </summary>
		public static void API (string query, HttpMethod method, FacebookDelegate callback, WWWForm formData) {
			Answer(query, callback);
		}

		static void Answer (string query, FacebookDelegate callback) {
			string json;
			FBResult result;
			if (isLoggedIn && testAnswers.TryGetValue(Key(query), out json)) {
				result = new FBResult(json);
			} else {
				result = new FBResult(string.Empty, NotAvailable);
			}
			if (callback != null) {
				callback(result);
			}
		}

		static string Key (string query) {
			return query == null ? string.Empty : query.TrimStart('/');
		}

		// Test hooks, not part of the SDK.
		// From now on Login succeeds for this user (IsLoggedIn becomes true), until TestReset.
		public static void TestLogIn (string userId) {
			testUserId = userId;
		}

		// While logged in, API on this query (leading '/' ignored, any method) answers with this JSON text.
		public static void TestApiAnswer (string query, string json) {
			testAnswers[Key(query)] = json;
		}

		// From now on Login waits for its answer, as its dialog waits for the user, until TestAnswerLogin.
		public static void TestHoldLogin () {
			testHoldLogin = true;
		}

		// Answers the Login that waits, as Login would have; false when none waits.
		public static bool TestAnswerLogin () {
			FacebookDelegate callback = waitingLogin;
			if (callback == null) {
				return false;
			}
			waitingLogin = null;
			AnswerLogin(callback);
			return true;
		}

		// Back to the start: nobody logged in, Login fails at once, no API answers.
		public static void TestReset () {
			isLoggedIn = false;
			testUserId = null;
			testAnswers.Clear();
			testHoldLogin = false;
			waitingLogin = null;
		}
	}
}
