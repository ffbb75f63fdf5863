// The 3D half of MainMenu: the stand and its camera, the shoe's parts (from Shoes.xml, named as ModelMenager looks them
// up), the decorations (from Decorations.xml), the material cards, and the other roots the scripts find by name.
// The shoe stands at (-4000, 0, -11.6), where the scripts put the camera's focus; the camera looks at it from -z
// (toward +z, as the scripts' turns toward the camera assume). The shoe is modelled with its toe at -x and the side the
// player sees at +z: RotationHolder and the showcase's copies turn it by 180 degrees.
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes {
	const int StandLayer = 8;
	const int CardLayer = 9;
	const int DecorationLayer = 10;
	const int ModelLayer = 11;

	static readonly string[] Heights = { "HighHeels", "MediumHeels", "KittenHeels" };
	static readonly float[] ShoesY = { 0.829f, 0.651f, 0.401f };

	// Where each kind of part sits (RotationHolder's space) and its box's size: the shoe between 0.2 and 0.8 above the
	// floor, around the camera's focus (0.5).
	static readonly Dictionary<string, Vector3[]> Layout = new Dictionary<string, Vector3[]> {
		{ "sole", new Vector3[] { new Vector3 (-0.22f, 0.25f, 0), new Vector3 (0.36f, 0.08f, 0.22f) } },
		{ "heel", new Vector3[] { new Vector3 (0.24f, 0.45f, 0), new Vector3 (0.1f, 0.46f, 0.1f) } },
		{ "upper", new Vector3[] { new Vector3 (-0.2f, 0.39f, 0), new Vector3 (0.34f, 0.16f, 0.24f) } },
		{ "vamp", new Vector3[] { new Vector3 (0, 0.46f, 0), new Vector3 (0.14f, 0.14f, 0.24f) } },
		{ "side", new Vector3[] { new Vector3 (0.06f, 0.5f, 0), new Vector3 (0.16f, 0.14f, 0.03f) } },
		{ "back", new Vector3[] { new Vector3 (0.22f, 0.65f, 0), new Vector3 (0.18f, 0.2f, 0.24f) } },
		{ "boot", new Vector3[] { new Vector3 (0, 0.75f, 0), new Vector3 (0.3f, 0.6f, 0.26f) } }
	};

	static Dictionary<string, Material> winMats;

	static void BuildStand () {
		GameObject stand = Root ("ShoeStandScene");
		winMats = new Dictionary<string, Material> ();
		foreach (string name in new string[] { "Accessory", "Heel", "Inside", "InSole", "Metal", "Outline", "Outside", "Sole" }) {
			Material m = NewMaterial (name, "ShoeStudio/ShoePart");
			m.SetColor ("_Color1", new Color (0.5f, 0.5f, 0.5f, 1));
			m.SetColor ("_Color2", new Color (0.5f, 0.5f, 0.5f, 1));
			m.SetFloat ("_brighten_up", 0);
			winMats[name] = m;
		}

		GameObject holderCamera = Child (stand, "HolderCamera");
		holderCamera.transform.localPosition = new Vector3 (-4000, 0.5f, -11.6f);
		holderCamera.transform.localRotation = Quaternion.Euler (10, 0, 0);
		// The surface a rotating drag starts on: behind the shoe, facing the camera, over the middle of the screen.
		GameObject surface = Child (holderCamera, "Stand");
		surface.layer = StandLayer;
		surface.transform.localPosition = new Vector3 (0, 0, 1);
		surface.AddComponent<MeshFilter> ().sharedMesh = Quad (new Vector3 (2.2f, 1.3f, 0), Vector3.back);
		surface.AddComponent<MeshCollider> ();

		GameObject sceneCamera = Child (holderCamera, "SceneCamera");
		sceneCamera.transform.localPosition = new Vector3 (0, 0, -3);
		sceneCamera.AddComponent<Camera> ().fieldOfView = 28;
		sceneCamera.AddComponent<Animation> ().AddClip (new AnimationClip (), "CameraIdle");
		modelMenager = sceneCamera.AddComponent<ModelMenager> ();
		materialMenager = sceneCamera.AddComponent<MaterialMenager> ();
		accessoriesMenager = sceneCamera.AddComponent<AccessoriesMenager> ();
		giftLogic = sceneCamera.AddComponent<GiftLogic> ();
		BuildCards (sceneCamera);

		GameObject rotationHolder = Child (stand, "RotationHolder");
		rotationHolder.transform.localPosition = new Vector3 (-4000, 0, -11.6f);
		rotationHolder.transform.localRotation = Quaternion.Euler (0, 180, 0);
		rotationHolder.AddComponent<RotationOfModel> ();
		GameObject shadow = Child (rotationHolder, "Shadow");
		shadow.transform.localPosition = new Vector3 (0, 0.2f, 0);
		shadow.AddComponent<MeshFilter> ().sharedMesh = Quad (new Vector3 (0.9f, 0, 0.5f), Vector3.up);
		MeshRenderer shadowRenderer = shadow.AddComponent<MeshRenderer> ();
		shadowRenderer.sharedMaterial = NewMaterial ("Shadow", "ShoeStudio/Shadow");
		shadowRenderer.enabled = false;

		GameObject shoes = Child (rotationHolder, "Shoes");
		shoes.transform.localPosition = new Vector3 (0.019f, ShoesY[0], -0.593f);
		BuildShoes (shoes);
		GameObject decorations = Child (rotationHolder, "Decorations");
		decorations.transform.localPosition = new Vector3 (0, ShoesY[0], 0);
		BuildDecorations (decorations);

		GameObject centers = Child (rotationHolder, "Centers");
		Child (centers, "Center").transform.localPosition = new Vector3 (0, 0.5f, 0);
		Child (centers, "CentarOfBackShoe").transform.localPosition = Layout["back"][0];
		Child (centers, "CentarOfBackSole").transform.localPosition = Layout["heel"][0];
		Child (centers, "CentarOfFrontShoe").transform.localPosition = Layout["upper"][0];
		Child (centers, "CentarOfFrontSole").transform.localPosition = Layout["sole"][0];

		// The showcase's pair (BuildMode4): copies of the shoe to the left and the right (the camera looks from -z: +x is right),
		// turned as RotationHolder.
		foreach (string side in new string[] { "Left", "Right" }) {
			GameObject copy = Child (stand, "Shoes" + side + "Copy");
			copy.transform.localPosition = new Vector3 (side == "Left" ? -4000.5f : -3999.5f, 0, -11.6f);
			copy.transform.localRotation = Quaternion.Euler (0, 180, 0);
			Child (copy, "Shoe" + side);
			Child (copy, "Access" + side);
		}

		// The room whose colours the showcase tints (AccessoriesMenager.materialsForTint).
		GameObject room = Child (stand, "Room");
		room.transform.localPosition = new Vector3 (-4000, 0, -11.6f);
		List<MaterialAndColors> tint = new List<MaterialAndColors> ();
		string[] surfaces = { "Floor", "Wall" };
		for (int i = 0; i < surfaces.Length; i++) {
			GameObject go = Child (room, surfaces[i]);
			go.transform.localPosition = i == 0 ? new Vector3 (0, 0.19f, 0) : new Vector3 (0, 1, 2);
			go.AddComponent<MeshFilter> ().sharedMesh = Quad (new Vector3 (6, i == 0 ? 0 : 4, i == 0 ? 6 : 0), i == 0 ? Vector3.up : Vector3.back);
			Material m = NewMaterial (surfaces[i], "Standard");
			m.SetColor ("_Color", Color.white);
			m.SetColor ("_SpecColor", new Color (0.5f, 0.5f, 0.5f, 1));
			go.AddComponent<MeshRenderer> ().sharedMaterial = m;
			MaterialAndColors entry = new MaterialAndColors ();
			entry.material = m;
			entry.mainColor = new Color (0.35f, 0.3f, 0.45f, 1);
			entry.specularColor = new Color (0.2f, 0.2f, 0.2f, 1);
			tint.Add (entry);
		}

		MaterialMenager mm = materialMenager;
		mm.accessoryWinMat = winMats["Accessory"];
		mm.heelWinMat = winMats["Heel"];
		mm.insideWinMat = winMats["Inside"];
		mm.inSoleWinMat = winMats["InSole"];
		mm.metalWinMat = winMats["Metal"];
		mm.outlineWinMat = winMats["Outline"];
		mm.outsideWinMat = winMats["Outside"];
		mm.soleWinMat = winMats["Sole"];
		mm.rootOfShoe = shoes;
		mm.rootOfDecorations = decorations;
		mm.rotationHolder = rotationHolder;
		AccessoriesMenager am = accessoriesMenager;
		am.materialsForTint = tint;
		am.diamondMaterial = diamond;
		am.startAnimationCurve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (1, 1));
		// The showcase's tint eases over half a second (30 frames). AnimateTint(false) fails, and goes on failing,
		// when the shoe or a decoration changes before the fade back ends (DeleteRefToRightLeft destroys the twin shadows).
		am.durationOfAnimation = 0.5f;

		DisableEnableMeshRender disable = stand.AddComponent<DisableEnableMeshRender> ();
		disable.rootOfShoe = shoes;
		disable.setOnOf = false;
	}

	static Material diamond;

	// Every part any of ModelMenager's code paths can show, at every height: Shoes/<H>/<group><H>Group/<Front|Back|Middle>/<name>.
	static void BuildShoes (GameObject shoes) {
		XElement xml = XElement.Load (Path.Combine (Application.dataPath, "Resources/XML/Shoes.xml"));
		XElement soles = xml.Element ("soles");
		List<string> backSoleParts = new List<string> ();
		foreach (XElement s in soles.Element ("backSoles").Elements ("backSole"))
			foreach (string p in Names (s, "part"))
				if (!backSoleParts.Contains (p)) backSoleParts.Add (p);

		for (int i = 0; i < Heights.Length; i++) {
			string h = Heights[i];
			GameObject height = Child (shoes, h);
			Vector3 offset = new Vector3 (-0.019f, -ShoesY[i], 0.593f);
			bool high = h == "HighHeels";
			// Soles: platforms only with high heels; a back sole is the whole sole on a platform, else its front part is
			// the built-in sole (group Soles, ShoeBottom) whose parts are the back sole's.
			foreach (XElement s in soles.Element ("frontSoles").Elements ("frontSole"))
				if (high) PartSet (height, h, s, Names (s, "part"), "Front", "sole", offset, "Front", "FrontPointy");
			foreach (XElement s in soles.Element ("backSoles").Elements ("backSole")) {
				if (high) PartSet (height, h, s, Names (s, "part"), "Back", "heel", offset, "Back");
				else PartSet (height, h, s, Names (s, "part"), "Back", "heel", offset, "", "Pointy");
			}
			PartSet (height, h, "Soles", "ShoeBottom", backSoleParts, "Front", "sole", offset, "Front", "FrontPointy");

			foreach (string type in new string[] { "boots", "regular", "sandals" }) {
				XElement t = xml.Element (type);
				bool left = false, right = false, backs = false;
				foreach (XElement b in t.Element ("backShoes").Elements ("backShoe")) {
					PartSet (height, h, b, Names (b, "part"), "Back", "back", offset, "Back");
					left |= bool.Parse (b.Attribute ("middleLeft").Value);
					right |= bool.Parse (b.Attribute ("middleRight").Value);
					backs = true;
				}
				foreach (XElement f in t.Element ("frontShoes").Elements ("frontShoe")) {
					if (type == "boots") PartSet (height, h, f, Names (f, "part"), "Front", "boot", offset, "");
					if (type == "boots" && !backs) continue;
					PartSet (height, h, f, Names (f, "part"), "Front", "upper", offset, "Front");
					PartSet (height, h, f, Names (f, "partMiddle"), "Front", "vamp", offset, "Front");
					// The sides a back shoe asks for (middleLeft, middleRight): inside and outside pieces.
					string objectName = f.Attribute ("objectName").Value, middleName = f.Attribute ("middleName").Value;
					GameObject folder = Folder (height, h, f.Attribute ("groupName").Value, "Middle");
					foreach (string side in new string[] { "SideLeft", "SideRight" }) {
						if (side == "SideLeft" ? !left : !right) continue;
						foreach (string end in new string[] { "-Inside", "-Out" }) {
							float z = (side == "SideLeft" ? -1 : 1) * (end == "-Out" ? 0.13f : 0.1f);
							Part (folder, objectName + h + side + middleName + end, "side", new Vector3 (0, 0, z), offset);
						}
					}
				}
			}
		}
	}

	static void PartSet (GameObject height, string h, XElement item, List<string> parts, string folder, string role, Vector3 offset, params string[] infixes) {
		PartSet (height, h, item.Attribute ("groupName").Value, item.Attribute ("objectName").Value, parts, folder, role, offset, infixes);
	}

	// objectName + height + infix + part, for each infix; a list's later parts sit a little forward and up.
	static void PartSet (GameObject height, string h, string group, string objectName, List<string> parts, string folder, string role, Vector3 offset, params string[] infixes) {
		GameObject f = Folder (height, h, group, folder);
		foreach (string infix in infixes)
			for (int i = 0; i < parts.Count; i++)
				Part (f, objectName + h + infix + parts[i], role, new Vector3 (-0.05f, 0.04f, 0.03f) * i, offset);
	}

	static GameObject Folder (GameObject height, string h, string group, string folder) {
		Transform g = height.transform.FindChild (group + h + "Group");
		if (g == null) {
			g = Child (height, group + h + "Group").transform;
			foreach (string name in new string[] { "Front", "Back", "Middle" }) Child (g.gameObject, name);
		}
		return g.FindChild (folder).gameObject;
	}

	static List<string> Names (XElement item, string element) {
		List<string> names = new List<string> ();
		foreach (XElement p in item.Elements (element)) names.Add (p.Attribute ("name").Value);
		return names;
	}

	// One part: a placeholder box with a sub-mesh per material, on the model layer (DisableEnableMeshRender adds its collider).
	// As a modelled shoe's parts, every part's origin is the shoe's: the box lies where the part belongs within the mesh
	// (Shoe.CopyRefsToLeftRight puts each copied part at the copy's origin).
	static void Part (GameObject folder, string name, string role, Vector3 shift, Vector3 offset) {
		if (folder.transform.FindChild (name) != null) return;
		Material[] materials = PartMaterials (role, name);
		GameObject part = Child (folder, name);
		part.layer = ModelLayer;
		part.AddComponent<MeshFilter> ().sharedMesh = Box (Layout[role][0] + shift + offset, Layout[role][1], materials.Length);
		part.AddComponent<MeshRenderer> ().sharedMaterials = materials;
		part.AddComponent<Animation> ().AddClip (new AnimationClip (), "ShoesPartShow");
	}

	static Material[] PartMaterials (string role, string name) {
		if (name.Contains ("Buckle") || name.Contains ("Zip")) return WinMats ("Metal", "Outside");
		if (name.Contains ("Bow")) return WinMats ("Accessory", "Outside");
		switch (role) {
		case "sole":
		case "heel":
			return WinMats ("Sole", "Outline", "InSole");
		case "back":
			return WinMats ("Heel", "Outside");
		case "side":
			return name.EndsWith ("-Inside") ? WinMats ("Inside", "Outside") : WinMats ("Outside", "Inside");
		default:
			return WinMats ("Outside", "Inside");
		}
	}

	static Material[] WinMats (params string[] names) {
		Material[] materials = new Material[names.Length];
		for (int i = 0; i < names.Length; i++) materials[i] = winMats[names[i]];
		return materials;
	}

	// Decorations/<name>: templates out of the camera's sight; child 0 is the mesh, hidden until placed.
	static void BuildDecorations (GameObject decorations) {
		GameObject selected = Child (Child (decorations, "SelectedHolder"), "Selected");
		selected.AddComponent<Animator> ();
		selected.AddComponent<MeshFilter> ().sharedMesh = Quad (new Vector3 (0.08f, 0.08f, 0), Vector3.back);
		selected.AddComponent<MeshRenderer> ().sharedMaterial = NewMaterial ("SelectedRing", "ShoeStudio/Ring");
		Child (decorations, "Created");
		diamond = NewMaterial ("Diamond", "ShoeStudio/Diamond");
		diamond.SetColor ("_BaseColor", Color.white);
		XElement xml = XElement.Load (Path.Combine (Application.dataPath, "Resources/XML/Decorations.xml"));
		foreach (string kind in new string[] { "ribbons", "rhinestones" }) {
			foreach (XElement d in xml.Element (kind).Elements ("decoration")) {
				GameObject decoration = Child (decorations, d.Attribute ("name").Value);
				decoration.transform.localPosition = new Vector3 (0, -50, 0);
				AccessoriesDescription description = decoration.AddComponent<AccessoriesDescription> ();
				description.idOfAccessoires = int.Parse (d.Attribute ("id").Value);
				description.typeOfAccessories = kind;
				GameObject mesh = Child (decoration, "Mesh");
				mesh.layer = DecorationLayer;
				mesh.AddComponent<MeshFilter> ().sharedMesh = Box (Vector3.zero, new Vector3 (0.06f, 0.06f, 0.02f), 1);
				MeshRenderer renderer = mesh.AddComponent<MeshRenderer> ();
				renderer.sharedMaterial = kind == "ribbons" ? winMats["Accessory"] : diamond;
				renderer.enabled = false;
				mesh.AddComponent<MeshCollider> ();
				mesh.AddComponent<Animation> ().AddClip (new AnimationClip (), "AccessoriesShow");
			}
		}
	}

	// SCROLLSUBSTANCE: the strip of material cards low in the camera's view (it moves with the camera, as a HUD).
	// Cards and COLLIDER start hidden; MaterialMenager.ActivateSCROLLSUBSTANCE shows them.
	static void BuildCards (GameObject sceneCamera) {
		GameObject strip = Child (sceneCamera, "SCROLLSUBSTANCE");
		strip.transform.localPosition = new Vector3 (0, -0.19f, 1);
		GameObject holder = Child (strip, "ScrollHolder");
		Animation scroll = holder.AddComponent<Animation> ();
		holder.AddComponent<SubstanceCardsManager> ();
		Material card = NewMaterial ("Card", "ShoeStudio/Card");
		Material tag = NewMaterial ("PriceTag", "ShoeStudio/Card");
		for (int i = 0; i < 6; i++) {
			GameObject c = Child (holder, "Card_" + i);
			c.transform.localPosition = new Vector3 (-0.3f + 0.12f * i, 0, 0);
			c.AddComponent<SubstanceCard> ();
			scroll.AddClip (new AnimationClip (), c.name);
			GameObject thumb = Flat (c, "ThumbTexture", Vector3.zero, 0.1f, 0.1f, card);
			thumb.layer = CardLayer;
			thumb.AddComponent<MeshCollider> ();
			thumb.AddComponent<SubstanceItem> ();
			thumb.AddComponent<ScrollItem> ();
			Flat (thumb, "Selected0", new Vector3 (0, 0, 0.002f), 0.11f, 0.11f, card).GetComponent<Renderer> ().enabled = false;
			GameObject price = Flat (thumb, "Price", new Vector3 (0, -0.04f, -0.002f), 0.06f, 0.02f, tag);
			GameObject text = Child (price, "Text");
			text.transform.localPosition = new Vector3 (0, 0, -0.001f);
			text.AddComponent<MeshRenderer> ().sharedMaterial = tag;
			text.AddComponent<TextMesh> ();
			Flat (thumb, "PriceIOS", new Vector3 (0, -0.04f, -0.002f), 0.06f, 0.02f, tag);
			c.SetActive (false);
		}
		GameObject collider = Child (holder, "COLLIDER");
		collider.layer = CardLayer;
		collider.transform.localPosition = new Vector3 (0, 0, 0.01f);
		collider.AddComponent<MeshFilter> ().sharedMesh = Quad (new Vector3 (0.8f, 0.13f, 0), Vector3.back);
		collider.AddComponent<MeshCollider> ();
		collider.SetActive (false);
	}

	// A flat rectangle facing the camera it is a child of.
	static GameObject Flat (GameObject parent, string name, Vector3 position, float w, float h, Material material) {
		GameObject go = Child (parent, name);
		go.transform.localPosition = position;
		go.AddComponent<MeshFilter> ().sharedMesh = Quad (new Vector3 (w, h, 0), Vector3.back);
		go.AddComponent<MeshRenderer> ().sharedMaterial = material;
		return go;
	}

	// The other roots the scripts find by name or reach through statics.
	static void BuildOthers (GameObject nativeAdButton) {
		Root ("Glitter").AddComponent<ParticleSystem> ();
		GameObject glow = Root ("Glow");
		glow.transform.position = new Vector3 (-4000, 0.5f, -11.4f);
		glow.AddComponent<MeshFilter> ().sharedMesh = Quad (new Vector3 (1.5f, 1.5f, 0), Vector3.back);
		MeshRenderer glowRenderer = glow.AddComponent<MeshRenderer> ();
		glowRenderer.sharedMaterial = NewMaterial ("Glow", "ShoeStudio/Glow");
		glowRenderer.enabled = false;
		Root ("RhineStoneTutorial").AddComponent<Animator> ();

		GameObject audio = Root ("AudioSources");
		Child (audio, "Button").AddComponent<AudioSource> ();
		audio.AddComponent<AudioMenager> ();

		GameObject events = Root ("EventSystem");
		events.AddComponent<EventSystem> ();
		events.AddComponent<EventTest> ();

		Root ("FacebookNativeManager").AddComponent<FacebookNativeManager> ().refToBtn = nativeAdButton;

		// The designers' tools (MaterialMenager.SaveChangedMaterial, SaveColorCombination): outside the player's canvas.
		GameObject matPrice = ToolRoot ("MatPrice");
		Txt (matPrice, "Text", "");
		Call (Btn (matPrice, "Save", new Rect (0, 0, 100, 30)), materialMenager, "SaveChangedMaterial");
		GameObject colPrice = ToolRoot ("ColPrice");
		Txt (colPrice, "Text", "");
		Call (Btn (colPrice, "Save", new Rect (0, 0, 100, 30)), materialMenager, "SaveColorCombination");
		Call (Btn (colPrice, "Replace", new Rect (0, 0, 100, 30)), materialMenager, "ReplaceColor");
		ToolRoot ("TypeOfShoe").AddComponent<Text> ();
		ToolRoot ("GroupName").AddComponent<Text> ();
	}

	static GameObject ToolRoot (string name) {
		GameObject go = Root (name);
		go.AddComponent<RectTransform> ().pivot = Vector2.zero;
		return go;
	}

	static Material NewMaterial (string name, string shader) {
		Material m = new Material (Shader.Find (shader));
		m.name = name;
		return m;
	}

	// A box, one sub-mesh per material: the first on the face toward +z (the camera, once RotationHolder turns it), the
	// others shared out over the remaining faces.
	static Mesh Box (Vector3 center, Vector3 size, int materials) {
		Vector3 half = size * 0.5f;
		Vector3[] faces = { Vector3.forward, Vector3.back, Vector3.up, Vector3.down, Vector3.right, Vector3.left };
		List<Vector3> vertices = new List<Vector3> ();
		List<int>[] triangles = new List<int>[materials];
		for (int i = 0; i < materials; i++) triangles[i] = new List<int> ();
		for (int f = 0; f < faces.Length; f++) AddFace (vertices, triangles[f == 0 || materials == 1 ? 0 : 1 + (f - 1) % (materials - 1)], center, faces[f], half);
		return NewMesh ("Box", vertices, triangles);
	}

	static Mesh Quad (Vector3 size, Vector3 normal) {
		List<Vector3> vertices = new List<Vector3> ();
		List<int> triangles = new List<int> ();
		AddFace (vertices, triangles, Vector3.zero, normal, size * 0.5f);
		return NewMesh ("Quad", vertices, new List<int>[] { triangles });
	}

	// Two triangles wound so that their normal is the face's outward normal (front faces, as Unity's raycasts want them).
	static void AddFace (List<Vector3> vertices, List<int> triangles, Vector3 center, Vector3 normal, Vector3 half) {
		Vector3 u = Mathf.Abs (normal.x) > 0.5f ? Vector3.forward : Vector3.right;
		Vector3 v = Vector3.Cross (normal, u);
		Vector3 c = center + Vector3.Scale (normal, half), du = Vector3.Scale (u, half), dv = Vector3.Scale (v, half);
		int s = vertices.Count;
		vertices.Add (c - du - dv);
		vertices.Add (c + du - dv);
		vertices.Add (c + du + dv);
		vertices.Add (c - du + dv);
		triangles.AddRange (new int[] { s, s + 1, s + 2, s, s + 2, s + 3 });
	}

	static Mesh NewMesh (string name, List<Vector3> vertices, List<int>[] triangles) {
		Mesh mesh = new Mesh ();
		mesh.name = name;
		mesh.vertices = vertices.ToArray ();
		mesh.subMeshCount = triangles.Length;
		for (int i = 0; i < triangles.Length; i++) mesh.SetTriangles (triangles[i].ToArray (), i);
		mesh.RecalculateBounds ();
		return mesh;
	}
}
