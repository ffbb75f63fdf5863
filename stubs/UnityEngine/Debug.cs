// Stand-in for Unity's Debug (UnityEngine): console lines as Unity's console shows them.
using System;
using System.Text.RegularExpressions;

namespace UnityEngine {
	public static class Debug {
		static string Text (object message) {
			return message == null ? "Null" : message.ToString ();
		}

		public static void Log (object message) {
			Console.Out.WriteLine (Text (message));
		}

		public static void Log (object message, Object context) {
			Log (message);
		}

		public static void LogWarning (object message) {
			Console.Out.WriteLine (Text (message));
		}

		public static void LogWarning (object message, Object context) {
			LogWarning (message);
		}

		public static void LogError (object message) {
			Console.Error.WriteLine (Text (message));
		}

		public static void LogError (object message, Object context) {
			LogError (message);
		}

		public static void LogException (Exception exception) {
			if (exception == null) return;
			Console.Error.WriteLine (exception.GetType ().Name + ": " + exception.Message);
			string trace = exception.StackTrace;
			if (string.IsNullOrEmpty (trace)) return;
			foreach (string raw in trace.Split ('\n')) {
				string line = raw.Trim ();
				if (line.Length == 0 || line.StartsWith ("at System.Reflection.") || line.StartsWith ("at InvokeStub_") || line.StartsWith ("at System.RuntimeMethodHandle.")) continue;
				if (line.StartsWith ("---")) continue;
				Console.Error.WriteLine (UnityFrame (line));
			}
		}

		public static void LogException (Exception exception, Object context) {
			LogException (exception);
		}

		static readonly Regex frame = new Regex (@"^at (.+?)(?: in (.+):line (\d+))?$");

		static string UnityFrame (string line) {
			Match m = frame.Match (line);
			if (!m.Success) return line;
			string method = m.Groups[1].Value.Replace ("(", " (");
			if (!m.Groups[2].Success) return method;
			string file = m.Groups[2].Value.Replace ('\\', '/');
			int src = file.LastIndexOf ("/src/");
			if (src >= 0) file = file.Substring (src + 5);
			return method + " (at " + file + ":" + m.Groups[3].Value + ")";
		}
	}
}
