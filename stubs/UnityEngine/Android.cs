// Stand-in for Unity's AndroidJavaClass and AndroidJavaObject (UnityEngine): there is no Android device, so creating one throws.
using System;

namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		public AndroidJavaObject (string className, params object[] args) {
			throw new Exception ("JNI: AndroidJavaObject is only supported on Android (class " + className + ")");
		}

		internal AndroidJavaObject () {
		}

		/// <summary>
		/// These calls do nothing and give default here; Unity calls into the Java object.
		/// </summary>
		public void Call (string methodName, params object[] args) {
		}

		public T Call<T> (string methodName, params object[] args) {
			return default (T);
		}

		public T GetStatic<T> (string fieldName) {
			return default (T);
		}

		public void Dispose () {
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) {
			throw new Exception ("JNI: AndroidJavaObject is only supported on Android (class " + className + ")");
		}
	}
}
