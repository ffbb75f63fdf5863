// Stand-in for Unity's WWW and WWWForm (UnityEngine): file:// addresses are read; there is no network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine {
	public class WWW : IDisposable {
		readonly string address;
		byte[] data;
		string failure;

		public WWW (string url) {
			address = url;
			Fetch ();
		}

		void Fetch () {
			if (address == null || !address.StartsWith ("file://", StringComparison.OrdinalIgnoreCase)) {
				failure = "Couldn't resolve host name";
				return;
			}
			string path = Uri.UnescapeDataString (address.Substring ("file://".Length));
			while (path.StartsWith ("//")) path = path.Substring (1);
			try {
				data = File.ReadAllBytes (path);
			} catch (Exception) {
				failure = "Couldn't open file " + path;
			}
		}

		/// <summary>
		/// Always true: this stub reads the file in the constructor, unlike Unity, whose WWW
		/// downloads asynchronously.
		/// </summary>
		public bool isDone {
			get { return true; }
		}

		public string error {
			get { return failure; }
		}

		public byte[] bytes {
			get { return data ?? new byte[0]; }
		}

		public string text {
			get { return data == null ? "" : Encoding.UTF8.GetString (data); }
		}

		public Texture2D texture {
			get {
				Texture2D t = new Texture2D (2, 2);
				LoadImageIntoTexture (t);
				return t;
			}
		}

		public void LoadImageIntoTexture (Texture2D tex) {
			tex.LoadImage (bytes);
		}

		public void Dispose () {
		}
	}

	public sealed class WWWForm {
		readonly List<KeyValuePair<string, object>> fields = new List<KeyValuePair<string, object>> ();

		public void AddField (string fieldName, string value) {
			fields.Add (new KeyValuePair<string, object> (fieldName, value));
		}

		/// <summary>
		/// This stub ignores fileName, which Unity sends with the data.
		/// </summary>
		public void AddBinaryData (string fieldName, byte[] contents, string fileName) {
			fields.Add (new KeyValuePair<string, object> (fieldName, contents));
		}
	}
}
