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

		/// <summary>
		/// Warnings go to standard output just as Log does, with no warning marking, unlike Unity,
		/// which records them as a separate warning log type.
		/// </summary>
		public static void LogWarning (object message) {
			Console.Out.WriteLine (Text (message));
		}

		public static void LogError (object message) {
			Console.Error.WriteLine (Text (message));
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

		static readonly Regex frame = new Regex (@"^at (.+?)(?: in (.+):line (\d+))?$");

		static string UnityFrame (string line) {
			Match m = frame.Match (line);
			if (!m.Success) return line;
			string method = m.Groups[1].Value.Replace ("(", " (");
			if (!m.Groups[2].Success) return method;
			string file = m.Groups[2].Value.Replace ('\\', '/');
			foreach (string folder in new string[] { "/src/", "/stubs/", "/example/", "/tests/" }) {
				int at = file.LastIndexOf (folder);
				if (at < 0) continue;
				file = file.Substring (folder == "/src/" ? at + folder.Length : at + 1);
				break;
			}
			return method + " (at " + file + ":" + m.Groups[3].Value + ")";
		}
	}
}
