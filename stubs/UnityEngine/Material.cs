// Stand-in for Unity's Material and Shader (UnityEngine): a name, a shader name and a bag of named properties.
using System.Collections.Generic;

namespace UnityEngine {
	public class Shader : Object {
		public Shader () {
		}

		public Shader (string name) {
			this.name = name;
		}

		static Dictionary<string, Shader> shaders = new Dictionary<string, Shader> ();

		/// <summary>
		/// Any name gives a shader, made on first use, unlike Unity, which returns null for a
		/// shader it cannot find.
		/// </summary>
		public static Shader Find (string name) {
			Shader s;
			if (!shaders.TryGetValue (name, out s)) shaders[name] = s = new Shader (name);
			return s;
		}
	}

	public class Material : Object {
		Dictionary<string, object> properties = new Dictionary<string, object> ();
		Shader materialShader;

		public Material (Shader shader) {
			materialShader = shader;
		}

		public Material (Material source) {
			name = source.name;
			materialShader = source.materialShader;
			properties = new Dictionary<string, object> (source.properties);
		}

		public Shader shader {
			get { return materialShader; }
			set { materialShader = value; }
		}

		public Color color {
			get { return GetColor ("_Color"); }
			set { SetColor ("_Color", value); }
		}

		public Vector2 mainTextureScale {
			get { return GetTextureScale ("_MainTex"); }
			set { SetTextureScale ("_MainTex", value); }
		}

		/// <summary>
		/// True only once the property (or its _ST scale and offset) has been set here, unlike
		/// Unity, which asks the shader.
		/// </summary>
		public bool HasProperty (string propertyName) {
			return properties.ContainsKey (propertyName) || properties.ContainsKey (propertyName + "_ST");
		}

		T Get<T> (string key, T fallback) {
			object v;
			return properties.TryGetValue (key, out v) && v is T ? (T)v : fallback;
		}

		public Color GetColor (string propertyName) {
			return Get (propertyName, new Color (0f, 0f, 0f, 0f));
		}

		public void SetColor (string propertyName, Color color) {
			properties[propertyName] = color;
		}

		public float GetFloat (string propertyName) {
			object v;
			if (!properties.TryGetValue (propertyName, out v)) return 0f;
			return v is int ? (int)v : v is float ? (float)v : 0f;
		}

		public void SetFloat (string propertyName, float value) {
			properties[propertyName] = value;
		}

		public int GetInt (string propertyName) {
			return (int)GetFloat (propertyName);
		}

		public void SetInt (string propertyName, int value) {
			properties[propertyName] = (float)value;
		}

		public Texture GetTexture (string propertyName) {
			return Get<Texture> (propertyName, null);
		}

		public void SetTexture (string propertyName, Texture texture) {
			properties[propertyName] = texture;
		}

		public Vector2 GetTextureScale (string propertyName) {
			Vector4 st = Get (propertyName + "_ST", new Vector4 (1f, 1f, 0f, 0f));
			return new Vector2 (st.x, st.y);
		}

		public void SetTextureScale (string propertyName, Vector2 scale) {
			Vector4 st = Get (propertyName + "_ST", new Vector4 (1f, 1f, 0f, 0f));
			properties[propertyName + "_ST"] = new Vector4 (scale.x, scale.y, st.z, st.w);
		}
	}

	public sealed class ProceduralMaterial : Material {
		Dictionary<string, object> procedural = new Dictionary<string, object> ();

		public ProceduralMaterial (string name) : base (Shader.Find ("Substance")) {
			this.name = name;
		}

		public bool HasProceduralProperty (string inputName) {
			return procedural.ContainsKey (inputName);
		}

		public void SetProceduralColor (string inputName, Color value) {
			procedural[inputName] = value;
		}

		/// <summary>
		/// Does nothing, unlike Unity, which regenerates the substance's textures.
		/// </summary>
		public void RebuildTexturesImmediately () {
		}
	}
}
