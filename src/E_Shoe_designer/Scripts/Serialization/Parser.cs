/*
 * Loads and saves the shoe designer's catalogs and user designs as XML, keeping every parsed
 * result in static fields of GlobalVariables. ParseXMLS is the startup path: it resets
 * currentShoe, then reads the model catalog, the save-slot index, colours, materials and
 * decorations, in that order. GetRootXElementFromFile picks the source for each catalog: bundled
 * Resources text assets, or files under the persistent data path, depending on a MenuManager flag.
 * Saving a design writes one file per user and slot plus a StartSave.xml index. Loading a design
 * resolves materials through dicOfAllMaterials, so ParseMaterialXML must have run first.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System;
using System.IO;
using UnityEngine;
using System.Linq;
using System.Globalization;
using UnityEngine.UI;

public static class Parser
{
	/// <summary>
	/// Walks arrDownloadInstall in order and returns the first entry that has no PlayerPrefs key of
	/// the same name. If every entry already has a key, or the array is empty, it returns the
	/// literal text "null" rather than a null reference, so callers must compare against that
	/// string.
	/// </summary>
	public static string GetUrlDownloadInstall()
	{

		foreach (string item in GlobalVariables.arrDownloadInstall)
		{


			if (!PlayerPrefs.HasKey(item))
			{
				return item;
			}
		}
			
		return "null";
	}

	/***************************************
		PUBLIC METHODS
	****************************************/
	public static void ParseXMLS()
	{
		// The shoe is replaced before any catalog is read, so a design loaded later starts from an
		// empty Shoe. ParseMaterialXML must stay ahead of any GetCurrentDesign call, because
		// saved-design materials are looked up by id in dicOfAllMaterials.
		GlobalVariables.currentShoe = new Shoe ();

		ParseModelXML ("Shoes");
		ParseSaveItems ();

		ParseColors("SavedColors");
		ParseMaterialXML("SavedMaterials");
		ParseAccesoriesXML ("Decorations");
	}

	public static void ParseAccesoriesXML(string nameOfFile)
	{
		// Both lists are replaced before parsing starts. If an attribute is missing (.Value on
		// null throws) or a number is malformed (int.Parse throws FormatException), the lists are
		// left partly filled.
		GlobalVariables.listOfRhinestones = new List<Accessories>();
		GlobalVariables.listOfRibbons = new List<Accessories>();
		XElement root = GetRootXElementFromFile(nameOfFile);
		// The file needs a <ribbons> and a <rhinestones> section; if either is absent, the
		// Elements call on the null result throws.
		XElement ribbons = root.Element("ribbons");
		IEnumerable<XElement> ribbonsElements = ribbons.Elements("decoration");
		foreach (XElement item in ribbonsElements) {

			Accessories a = new Accessories (item.Attribute("name").Value);
			a.id = int.Parse(item.Attribute("id").Value);
			a.price = int.Parse(item.Attribute("price").Value);
			GlobalVariables.listOfRibbons.Add (a);
		}
		XElement rhinestones = root.Element("rhinestones");
		IEnumerable<XElement>  rhinestonesElements = rhinestones.Elements("decoration");
		foreach (XElement item in rhinestonesElements) {

			Accessories a = new Accessories (item.Attribute("name").Value);
			a.id = int.Parse(item.Attribute("id").Value);
			// Only rhinestones read idOfColor. Ribbons never set it here.
			a.idOfColor = int.Parse(item.Attribute("idOfColor").Value);
			a.price = int.Parse(item.Attribute("price").Value);
			GlobalVariables.listOfRhinestones.Add (a);
		}
	}

	public static void SaveColorsXML(string nameOfFile){
		// Unlike the other writers, this targets Resources/XML under Application.dataPath, not the
		// persistent data path.
		string sr = Path.Combine(Application.dataPath,"Resources/XML/"+nameOfFile + ".xml");
		XElement root = new XElement("MaterialColors");
		XElement colors = new XElement ("colors");
		foreach (MaterialColor item in GlobalVariables.listOfColors) {
			// Colours with a negative id are left out of the file, so only non-negative entries
			// survive a save and reload.
			if(item.id >= 0){
				XElement color = new XElement ("color");
				color.SetAttributeValue ("id", item.id);
				// Components are multiplied back to the 0–255 range that ParseColors divides by.
				// The product is not rounded, so 0.5 is written as 127.5 and is read back as
				// exactly 0.5.
				color.SetAttributeValue ("r", item.color.r * 255);
				color.SetAttributeValue ("g", item.color.g * 255);
				color.SetAttributeValue ("b", item.color.b * 255);
				color.SetAttributeValue ("a", item.color.a * 255);
				colors.Add (color);
			}
		}
		root.Add (colors);

		XElement combinations = new XElement ("combinations");
		foreach (MaterialColorCombination item in GlobalVariables.listOfColorCombinations) {
			if (item.id >= 0) {
				XElement combination = new XElement ("combination");
				combination.SetAttributeValue ("id", item.id);
				combination.SetAttributeValue ("price", item.price);
				// Each colour id becomes its own <id> child, in list order, which is the shape
				// ParseColors reads back into colorCobinationIds.
				foreach (int i in item.colorCobinationIds) {
					XElement id = new XElement ("id", i);
					combination.Add (id);
				}
				combinations.Add (combination);
			}

		}
		root.Add (combinations);
		root.Save(sr);
	}

	public static void SaveMaterialXML(string nameOfFile){

		// GetPathForFile always resolves to savedXML/<name>.xml under the persistent data path.
		// CreateDirectory makes that folder when it is missing and does nothing otherwise.
		string sr = GetPathForFile(nameOfFile);
		Directory.CreateDirectory (Path.GetDirectoryName (sr));

		XElement root = new XElement ("materials");
		XElement otherParts = new XElement ("OtherParts");
		XElement metal = new XElement ("Metal");
		XElement sole = new XElement ("Sole");
		int i = 0;
		// Ids are renumbered by position in listOfAllMaterials and written onto the shared objects
		// themselves. Example: OtherParts A, Metal B, Sole C become 0, 1, 2. A material whose
		// groupName matches none of the three cases still uses up an id, but it is not written.
		foreach (SubstanceMaterial item in GlobalVariables.listOfAllMaterials) {
			item.id = i;
			switch (item.groupName) {
			case "OtherParts":
				otherParts.Add (SaveMaterial (item,false));
				break;
			case "Metal":
				metal.Add (SaveMaterial (item,false));
				break;
			case "Sole":
				sole.Add (SaveMaterial (item,false));
				break;
			}
			i++;
		}
		root.Add (otherParts);
		root.Add (metal);
		root.Add (sole);
		root.Save(sr);
	}

	public static Accessories ParseSavedAccessories(XElement decoration){
		// Reads one decoration as SaveCurrentDesign writes it: name, meshName and id attributes,
		// then position, rotation and scale children, each with x, y and z. The floats are parsed
		// with the invariant culture, so "1.5" reads the same on any device locale.
		Accessories ret = new Accessories (decoration.Attribute ("name").Value, decoration.Attribute("meshName").Value);
		ret.id = int.Parse (decoration.Attribute("id").Value);
		XElement position1 = decoration.Element ("position");
		float xPos1 = float.Parse (position1.Attribute("x").Value, CultureInfo.InvariantCulture);
		float yPos1 = float.Parse (position1.Attribute("y").Value, CultureInfo.InvariantCulture);
		float zPos1 = float.Parse (position1.Attribute("z").Value, CultureInfo.InvariantCulture);

		ret.position = new Vector3(xPos1,yPos1,zPos1);

		XElement rotation1 =  decoration.Element ("rotation");
		float xRot1 = float.Parse (rotation1.Attribute("x").Value, CultureInfo.InvariantCulture);
		float yRot1 = float.Parse (rotation1.Attribute("y").Value, CultureInfo.InvariantCulture);
		float zRot1 = float.Parse (rotation1.Attribute("z").Value, CultureInfo.InvariantCulture);

		ret.rotation = new Vector3 (xRot1, yRot1, zRot1);

		XElement scale1 =  decoration.Element ("scale");
		float xScale = float.Parse (scale1.Attribute("x").Value, CultureInfo.InvariantCulture);
		float yScale = float.Parse (scale1.Attribute("y").Value, CultureInfo.InvariantCulture);
		float zScale = float.Parse (scale1.Attribute("z").Value, CultureInfo.InvariantCulture);

		ret.scale = new Vector3 (xScale, yScale, zScale);
		return ret;
	}

	/***************************************
		PARSE MODEL METHODS
	****************************************/
	private static List<FrontShoe> ParseFrontShoes (XElement root)
	{
		// Elements on the group element gathers every <frontShoes> child, and the second call
		// flattens all their <frontShoe> children into one list in document order. If no such
		// children exist, the result is an empty list. root must not be null: if ParseModelXML
		// finds no <boots>, <regular> or <sandals> section, this call throws.
		IEnumerable<XElement> frontShoes = root.Elements ("frontShoes");
			IEnumerable<XElement> elements = frontShoes.Elements ("frontShoe");
		List<FrontShoe> ret = new List<FrontShoe> ();
			foreach (XElement item in elements) {
				ret.Add(ParseFrontShoe (item));
			}
			return ret;
	}

	/// <summary>
	/// A null element yields null. GetCurrentDesign relies on this when a saved design has no
	/// &lt;frontShoe&gt;. groupName, objectName, pointy, id and middleName are required attributes.
	/// bool.Parse accepts "True"/"False" in any letter case, which covers the ToString output that
	/// SaveFrontShoe writes.
	/// </summary>
	private static FrontShoe ParseFrontShoe(XElement root) {
		if (root != null) {
			string groupName = root.Attribute ("groupName").Value;
			string objectName = root.Attribute ("objectName").Value;
			bool pointy = bool.Parse(root.Attribute ("pointy").Value);
			int id = int.Parse(root.Attribute ("id").Value);
			bool large = false;
			// The comparison is case-sensitive: only groupName "Boots" reads the large attribute;
			// every other group keeps large false.
			if (groupName == "Boots") {
				large = bool.Parse (root.Attribute ("large").Value);
			}
			int price = 0;
			// Price rules: an id found in purchasedModels costs 0 even if the XML has a price;
			// otherwise the price attribute is used when present; otherwise 0. Example: id 7
			// purchased with price="300" gives 0, and id 8 unpurchased with no price also gives 0.
			// Saved designs are written without a price attribute, so parts rebuilt from them get
			// 0 unless a price is added.
			if(SaveMenager.purchasedModels != null && SaveMenager.purchasedModels.Count != 0 && SaveMenager.purchasedModels.Contains(id)){
				price = 0;
			}else if(root.Attribute("price") != null){
				price = int.Parse (root.Attribute ("price").Value);
			}
			string middleName = root.Attribute ("middleName").Value;
			FrontShoe retValue = new FrontShoe (id, groupName, objectName, pointy, price, middleName,large);
			// Every <part> and <partMiddle> child adds its name attribute, in document order, to
			// listPart and listPartMiddle respectively.
			IEnumerable<XElement> listOfParts = root.Elements ("part");
			foreach (XElement item in listOfParts) {
				retValue.listPart.Add (item.Attribute ("name").Value);
			}
			IEnumerable<XElement> listOfPartsMiddle = root.Elements ("partMiddle");
			foreach (XElement item in listOfPartsMiddle) {
				retValue.listPartMiddle.Add (item.Attribute ("name").Value);
			}
			return retValue;

		} else {

			return null;
		}
	}

	/// <summary>
	/// Returns null when the file does not exist. Otherwise it reads the whole file into a byte
	/// array sized to the file length and decodes it with LoadImage.
	/// </summary>
	public static Texture2D GetTextureFormPath(string filePath){
		Texture2D target;
		if (File.Exists (filePath)) {
			using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read)) {
				byte[] bytes = new byte[fileStream.Length];
				int numBytesToRead = (int)fileStream.Length;
				int numBytesRead = 0;
				// Stream.Read may return fewer bytes than requested, so the loop keeps reading at
				// the advancing offset until all bytes are in or Read returns 0.
				while (numBytesToRead > 0)
				{
					// Read may return anything from 0 to numBytesToRead.
					int n = fileStream.Read(bytes, numBytesRead, numBytesToRead);
					// Break when the end of the file is reached.
					if (n == 0)
						break;
					numBytesRead += n;
					numBytesToRead -= n;
				}
				// 512×512 ARGB32 without mipmaps is only a starting point: LoadImage resizes the
				// texture to the decoded image's dimensions.
				target = new Texture2D(512, 512, TextureFormat.ARGB32, false);
				target.LoadImage(bytes);
			}
		} else {
			target = null;
		}
		return target;
	}

	public static string GetDataPath(){
		// This persistent data path is the root for both the savedXML catalog folder and the
		// SAVED_DESIGNS folder.
		return Application.persistentDataPath;
	}

	private static List<BackShoe> ParseBackShoes (XElement root)
	{
			// Same flattening as ParseFrontShoes, over <backShoes>/<backShoe>. A null root throws
			// here as well.
			IEnumerable<XElement> backShoes = root.Elements ("backShoes");
			IEnumerable<XElement> elements = backShoes.Elements ("backShoe");
		List<BackShoe> ret = new List<BackShoe>();
			foreach (XElement item in elements) {
				ret.Add(ParseBackShoe (item));
			}
			return ret;
	}

	/// <summary>
	/// Same null and price rules as ParseFrontShoe. Back parts also require boolean middleLeft and
	/// middleRight attributes and read only &lt;part&gt; children.
	/// </summary>
	private static BackShoe ParseBackShoe(XElement root) {
		if (root != null) {
			string groupName = root.Attribute ("groupName").Value;
			string objectName = root.Attribute ("objectName").Value;
			int id = int.Parse(root.Attribute ("id").Value);
			int price = 0;
			if(SaveMenager.purchasedModels != null && SaveMenager.purchasedModels.Count != 0 && SaveMenager.purchasedModels.Contains(id)){
				price = 0;
			}else if(root.Attribute("price") != null){
				price = int.Parse (root.Attribute ("price").Value);
			}
			bool middleLeft = bool.Parse (root.Attribute("middleLeft").Value);
			bool middleRight = bool.Parse (root.Attribute("middleRight").Value);
			BackShoe retValue = new BackShoe (id, groupName, objectName,price,middleLeft,middleRight);
			IEnumerable<XElement> listOfParts = root.Elements ("part");
			foreach (XElement item in listOfParts) {
				retValue.listPart.Add (item.Attribute ("name").Value);
			}
			return retValue;

		} else {

			return null;
		}
	}

	private static List<FrontSole> ParseFrontSoles (XElement root)
	{
		// Flattens every <frontSoles>/<frontSole> under the soles section into one list.
		IEnumerable<XElement> frontSoles = root.Elements ("frontSoles");
			IEnumerable<XElement> elements = frontSoles.Elements ("frontSole");
		List<FrontSole> ret = new List<FrontSole> ();
			foreach (XElement item in elements) {
			ret.Add(ParseFrontSole (item));
			}
		return ret;
	}

	/// <summary>
	/// Same null and price rules as the other part parsers. Every sole parsed here gets true as its
	/// last constructor argument; the built-in soles in ParseModelXML pass that flag explicitly
	/// instead.
	/// </summary>
	private static FrontSole ParseFrontSole(XElement root) {
		if (root != null) {
			string groupName = root.Attribute ("groupName").Value;
			string objectName = root.Attribute ("objectName").Value;
			int id = int.Parse(root.Attribute ("id").Value);
			int price = 0;
			if(SaveMenager.purchasedModels != null && SaveMenager.purchasedModels.Count != 0 && SaveMenager.purchasedModels.Contains(id)){
				price = 0;
			}else if(root.Attribute("price") != null){
				price = int.Parse (root.Attribute ("price").Value);
			}
			FrontSole retValue = new FrontSole (id, groupName, objectName, price, true);
			IEnumerable<XElement> listOfParts = root.Elements ("part");
			foreach (XElement item in listOfParts) {
				retValue.listPart.Add (item.Attribute ("name").Value);
			}
			return retValue;

		} else {

			return null;
		}
	}

	private static List<BackSole> ParseBackSoles (XElement root)
	{
		// Flattens every <backSoles>/<backSole> under the soles section.
		IEnumerable<XElement> backSoles = root.Elements ("backSoles");
			IEnumerable<XElement> elements = backSoles.Elements ("backSole");
		List<BackSole> ret = new List<BackSole>();
		foreach (XElement item in elements) {

				ret.Add(ParseBackSole (item));
			}
		return ret;
	}

	/// <summary>
	/// Same null and price rules as ParseFrontSole, but with no extra flag and only &lt;part&gt;
	/// children.
	/// </summary>
	private static BackSole ParseBackSole(XElement root) {
		if (root != null) {
			string groupName = root.Attribute ("groupName").Value;
			string objectName = root.Attribute ("objectName").Value;
			int id = int.Parse(root.Attribute ("id").Value);
			int price = 0;
			if(SaveMenager.purchasedModels != null && SaveMenager.purchasedModels.Count != 0 && SaveMenager.purchasedModels.Contains(id)){
				price = 0;
			}else if(root.Attribute("price") != null){
				price = int.Parse (root.Attribute ("price").Value);
			}
			BackSole retValue = new BackSole (id, groupName, objectName,price);
			IEnumerable<XElement> listOfParts = root.Elements ("part");
			foreach (XElement item in listOfParts) {
				retValue.listPart.Add (item.Attribute ("name").Value);
			}
			return retValue;

		} else {

			return null;
		}
	}

	public static void ParseSaveItems(){
		// The list is cleared in place when it exists, so other references to it see the reset.
		if (GlobalVariables.listSaveItem != null) {
			GlobalVariables.listSaveItem.Clear ();
		} else {
			
			GlobalVariables.listSaveItem = new List<SaveItem>();
		}

		// CreateDirectory would also do nothing if the folder existed; the check only skips the
		// call.
		if (!Directory.Exists (Path.Combine (Parser.GetDataPath(), "SAVED_DESIGNS"))) {
			Directory.CreateDirectory (Path.Combine (Parser.GetDataPath(), "SAVED_DESIGNS"));
		}

		// This StartSave.xml is the index file that SaveSaveItems writes into SAVED_DESIGNS.
		string filePathPr = Path.Combine (Parser.GetDataPath(), "SAVED_DESIGNS/StartSave" + ".xml");
		if (File.Exists (filePathPr)) {
			string data = "";
			using (System.IO.StreamReader myFile = new System.IO.StreamReader(filePathPr))
			{

				// Read the entire file
				data = myFile.ReadToEnd();
			}

			// An empty file is skipped instead of being handed to XElement.Parse, which throws on
			// empty input.
			if (data != string.Empty) {
				XElement savePr = XElement.Parse (data);
				Debug.Log (data);
				ParseSaveItem (savePr);

			}
		}

		// This second read goes through GetRootXElementFromFile. It takes either the Resources
		// asset XML/SAVED_DESIGNS/StartSave or savedXML/SAVED_DESIGNS/StartSave.xml, and throws if
		// that source is missing. Its items are appended after those read above, with no
		// de-duplication.
		ParseSaveItem(GetRootXElementFromFile("SAVED_DESIGNS/StartSave"));
	}

	/// <summary>
	/// Each &lt;saveItem&gt; needs an integer indexName, a userName, and a date in exactly
	/// "dd.MM.yyyy HH:mm:ss" (invariant culture), the format SaveItem writes. An item is skipped
	/// when PlayerPrefs has the key userName_indexName; for example, user u and index 3 check the
	/// key "u_3".
	/// </summary>
	public static void ParseSaveItem(XElement xmlRoot){

		IEnumerable<XElement> elements = xmlRoot.Elements ("saveItem");
		foreach (XElement item in elements) {
			int indName = int.Parse (item.Attribute("indexName").Value);
			string userN = item.Attribute("userName").Value;
			string dateTimeStr = item.Attribute("date").Value;
			DateTime da = DateTime.ParseExact(dateTimeStr, "dd.MM.yyyy HH:mm:ss",CultureInfo.InvariantCulture);
			SaveItem si = new SaveItem (indName,userN, da );
			if (!PlayerPrefs.HasKey (si.userName + "_" + si.indexName)) {
				GlobalVariables.listSaveItem.Add (si); 
			}
		}
	}

	public static void ParseModelXML(string nameOfFIle)
	{
		// All five model collections are replaced on each call. Because the dictionaries are
		// fresh, the Add calls below cannot hit a duplicate key.
		GlobalVariables.dicBackShoes = new Dictionary<string, List<BackShoe>>();
		GlobalVariables.dicFrontShoes = new Dictionary<string, List<FrontShoe>>();
		GlobalVariables.listFrontSoles = new List<FrontSole>();
		GlobalVariables.listBackSoles = new List<BackSole>();
		GlobalVariables.listTypeOfPlatform = new List<FrontSole>();

		XElement root = GetRootXElementFromFile(nameOfFIle);

		XElement soles = root.Element ("soles");
		// The list created above is replaced by the parsed list, and a built-in sole with id -1 is
		// then appended after the catalog entries.
		GlobalVariables.listFrontSoles = ParseFrontSoles (soles);
		GlobalVariables.listFrontSoles.Add (new FrontSole (-1,"Soles", "ShoeBottom",0,false));
		// Order matters: GetCurrentDesign uses index 0 (id -2, flag true) for platform designs
		// without a saved front sole, and index 1 (id -3, flag false) otherwise.
		GlobalVariables.listTypeOfPlatform.Add (new FrontSole (-2,"Soles", "ShoeBottom",0,true));
		GlobalVariables.listTypeOfPlatform.Add (new FrontSole (-3,"Soles", "ShoeBottom",0,false));
		GlobalVariables.listBackSoles = ParseBackSoles (soles);

		XElement boots = root.Element ("boots");
		// The dictionary keys "boots", "regular" and "sandals" are fixed here; PrintModelXml reads
		// the "regular" entries.
		GlobalVariables.dicFrontShoes.Add("boots", ParseFrontShoes (boots));
		GlobalVariables.dicBackShoes.Add("boots", ParseBackShoes (boots));


		XElement regular = root.Element ("regular");
		GlobalVariables.dicFrontShoes.Add("regular", ParseFrontShoes (regular));
		GlobalVariables.dicBackShoes.Add("regular", ParseBackShoes (regular));

		XElement sandals = root.Element ("sandals");
		GlobalVariables.dicFrontShoes.Add("sandals", ParseFrontShoes (sandals));
		GlobalVariables.dicBackShoes.Add("sandals", ParseBackShoes (sandals));

	}

	/// <summary>
	/// Writes the "regular" shoe parts and both sole lists to the Unity console. ParseModelXML must
	/// have run first: the null checks test the lists, and indexing a missing key or a null
	/// dictionary throws.
	/// </summary>
	public static void PrintModelXml(){
		if (GlobalVariables.dicBackShoes ["regular"] != null) {
			foreach (BackShoe item in GlobalVariables.dicBackShoes["regular"]) {
				Debug.Log ("BackShoe id = " + item.id);
				Debug.Log ("BackShoe objName = " + item.objectName);
				Debug.Log ("BackShoe grName = " + item.groupName);
				Debug.Log ("BackShoe middleLeft = " + item.middleLeft);
				Debug.Log ("BackShoe middleRight = " + item.middleRight);
				Debug.Log ("BackShoe price = " + item.price);
				foreach (string part in item.listPart) {
					Debug.Log ("Part name = " + part);
				}
			}
		}
		if (GlobalVariables.dicFrontShoes ["regular"] != null) {
			foreach (FrontShoe item in GlobalVariables.dicFrontShoes["regular"]) {
				Debug.Log ("FrontShoe id = " + item.id);
				Debug.Log ("FrontShoe objName = " + item.objectName);
				Debug.Log ("FrontShoe grName = " + item.groupName);
				Debug.Log ("FrontShoe pointy = " + item.pointy);
				Debug.Log ("FrontShoe price = " + item.price);
				Debug.Log ("FrontShoe middleName = " + item.middleName);
				foreach (string part in item.listPart) {
					Debug.Log ("Part name = " + part);
				}
				foreach (string part in item.listPartMiddle) {
					Debug.Log ("PartMiddle name = " + part);
				}
			}
		}
		if (GlobalVariables.listBackSoles != null) {
			foreach (BackSole item in GlobalVariables.listBackSoles) {
				Debug.Log ("BackSole id = " + item.id);
				Debug.Log ("BackSole objName = " + item.objectName);
				Debug.Log ("BackSole grName = " + item.groupName);
				Debug.Log ("BackSole price = " + item.price);
				foreach (string part in item.listPart) {
					Debug.Log ("Part name = " + part);
				}
			}
		}
		if (GlobalVariables.listFrontSoles != null) {
			foreach (FrontSole item in GlobalVariables.listFrontSoles) {
				Debug.Log ("FrontSole id = " + item.id);
				Debug.Log ("FrontSole objName = " + item.objectName);
				Debug.Log ("FrontSole grName = " + item.groupName);
				Debug.Log ("FrontSole price = " + item.price);
				foreach (string part in item.listPart) {
					Debug.Log ("Part name = " + part);
				}
			}
		}
	}

	public static XElement SaveOneAccessories(Accessories aces){
		// The floats are written through XElement's invariant XML formatting, so
		// ParseSavedAccessories can read them back with its invariant parse. meshName is not set
		// here; SaveCurrentDesign adds it, and the parser requires it.
		XElement retValue = new XElement ("decoration");
		retValue.SetAttributeValue ("id", aces.id);
		retValue.SetAttributeValue ("name", aces.name);
		XElement position = new XElement ("position");
		position.SetAttributeValue ("x", aces.position.x);
		position.SetAttributeValue ("y", aces.position.y);
		position.SetAttributeValue ("z", aces.position.z);
		XElement rotation = new XElement ("rotation");
		rotation.SetAttributeValue ("x", aces.rotation.x);
		rotation.SetAttributeValue ("y", aces.rotation.y);
		rotation.SetAttributeValue ("z", aces.rotation.z);
		XElement scale = new XElement ("scale");
		scale.SetAttributeValue ("x", aces.scale.x);
		scale.SetAttributeValue ("y", aces.scale.y);
		scale.SetAttributeValue ("z", aces.scale.z);

		retValue.Add (position);
		retValue.Add (rotation);
		retValue.Add (scale);
		return retValue;
	}
	/***************************************
		SAVE MODEL METHODS
	****************************************/
	private static XElement SaveFrontShoe(FrontShoe frontShoes, bool forSaveDesign){
			// With forSaveDesign the part keeps its own id. Otherwise the current
			// GlobalVariables.id is written and the counter advances; for example, a counter of 5
			// writes id 5 and leaves 6. No price is written.
			XElement retValue = new XElement ("frontShoe");
			if (forSaveDesign) {
				retValue.SetAttributeValue ("id", frontShoes.id);
			} else {
				retValue.SetAttributeValue ("id", GlobalVariables.id++);
			}
			retValue.SetAttributeValue ("groupName", frontShoes.groupName);
			retValue.SetAttributeValue ("objectName", frontShoes.objectName);
			// ToString gives "True"/"False", which bool.Parse in ParseFrontShoe accepts.
			retValue.SetAttributeValue ("pointy", frontShoes.pointy.ToString());
			retValue.SetAttributeValue ("middleName", frontShoes.middleName);
			retValue.SetAttributeValue ("large", frontShoes.large.ToString());
			foreach (string part in frontShoes.listPart) {
				XElement p = new XElement ("part");
				p.SetAttributeValue ("name", part);
				retValue.Add (p);
			}
			foreach (string part in frontShoes.listPartMiddle) {
				XElement p = new XElement ("partMiddle");
				p.SetAttributeValue ("name", part);
				retValue.Add (p);
			}
		return retValue;
	}
	private static XElement SaveFrontShoes(List<FrontShoe> frontShoes, bool forSaveDesign){
		// Mirrors ParseFrontShoes. When forSaveDesign is false, each item takes the next counter
		// value in list order.
		XElement retValue = new XElement ("frontShoes");
		foreach (FrontShoe item in frontShoes) {
			retValue.Add (SaveFrontShoe (item, forSaveDesign));
		}
		return retValue;
	}

	private static XElement SaveBackShoe(BackShoe backShoe, bool forSaveDesign){
		// Same id rule as SaveFrontShoe. The boolean middle flags are passed as objects, which
		// XElement writes as "true"/"false"; bool.Parse reads those case-insensitively.
		XElement retValue = new XElement ("backShoe");
		if (forSaveDesign) {
			retValue.SetAttributeValue ("id", backShoe.id);
		} else {
			retValue.SetAttributeValue ("id", GlobalVariables.id++);
		}
		retValue.SetAttributeValue ("groupName", backShoe.groupName);
		retValue.SetAttributeValue ("objectName", backShoe.objectName);
		retValue.SetAttributeValue ("middleLeft", backShoe.middleLeft);
		retValue.SetAttributeValue ("middleRight", backShoe.middleRight);
		foreach (string part in backShoe.listPart) {
			XElement p = new XElement ("part");
			p.SetAttributeValue ("name", part);
			retValue.Add (p);
		}
		return retValue;
	}
	private static XElement SaveBackShoes(List<BackShoe> backShoes, bool forSaveDesign){
		// Wraps each back part in a single <backShoes> element, the shape ParseBackShoes expects.
		XElement retValue = new XElement ("backShoes");
		foreach (BackShoe item in backShoes) {
			retValue.Add (SaveBackShoe (item, forSaveDesign));
		}
		return retValue;
	}
	private static XElement SaveFrontSole(FrontSole frontSole, bool forSaveDesign){
		// Same id rule as the other part writers. Only groupName, objectName and the part names
		// are written.
		XElement retValue = new XElement ("frontSole");
		if (forSaveDesign) {
			retValue.SetAttributeValue ("id", frontSole.id);
		} else {
			retValue.SetAttributeValue ("id", GlobalVariables.id++);
		}
		retValue.SetAttributeValue ("groupName", frontSole.groupName);
		retValue.SetAttributeValue ("objectName", frontSole.objectName);
		foreach (string part in frontSole.listPart) {
			XElement p = new XElement ("part");
			p.SetAttributeValue ("name", part);
			retValue.Add (p);
		}
		return retValue;
	}
	private static XElement SaveFrontSoles(List<FrontSole> frontSoles, bool forSaveDesign){
		// Wraps each front sole in a single <frontSoles> element.
		XElement retValue = new XElement ("frontSoles");
		foreach (FrontSole item in frontSoles) {
			retValue.Add (SaveFrontSole (item,forSaveDesign));
		}
		return retValue;
	}
	private static XElement SaveBackSole(BackSole backSole, bool forSaveDesign){
		// Same id rule as the other part writers, with the same fields as SaveFrontSole.
		XElement retValue = new XElement ("backSole");
		if (forSaveDesign) {
			retValue.SetAttributeValue ("id", backSole.id);
		} else {
			retValue.SetAttributeValue ("id", GlobalVariables.id++);
		}
		retValue.SetAttributeValue ("groupName", backSole.groupName);
		retValue.SetAttributeValue ("objectName", backSole.objectName);
		foreach (string part in backSole.listPart) {
			XElement p = new XElement ("part");
			p.SetAttributeValue ("name", part);
			retValue.Add (p);
		}
		return retValue;
	}
	private static XElement SaveBackSoles(List<BackSole> backSoles, bool forSaveDesign){
		// Wraps each back sole in a single <backSoles> element.
		XElement retValue = new XElement ("backSoles");
		foreach (BackSole item in backSoles) {
			retValue.Add (SaveBackSole (item,forSaveDesign));
		}
		return retValue;
	}

	public static void GetCurrentDesign(SaveItem sItem){
		XElement root;
		// A positive indexName loads SAVED_DESIGNS/<user>_<index>.xml from persistent data, after
		// clearing the current model. Zero or a negative index loads the bundled text asset
		// XML/SAVED_DESIGNS/<user>_<index>. Example: user u, index 3 reads u_3.xml; index 0 loads
		// the asset "u_0". ClearModel runs only on the first branch.
		if (sItem.indexName > 0) {
				GameObject.Find ("ShoeStandScene").transform.FindChild ("HolderCamera").FindChild ("SceneCamera").GetComponent<ModelMenager> ().ClearModel ();
				string curSavedPath = Path.Combine (Parser.GetDataPath(), "SAVED_DESIGNS");
				// File.Exists is false for a directory, so CreateDirectory is reached on every
				// call; it does nothing when the folder already exists.
				if (!File.Exists (curSavedPath)) {
					Directory.CreateDirectory (curSavedPath);
				}
				curSavedPath = Path.Combine (curSavedPath, sItem.userName + "_" + sItem.indexName + ".xml");
				Debug.Log ("LOAD " + curSavedPath);
			string data = "";
			using (System.IO.StreamReader myFile = new System.IO.StreamReader(curSavedPath))
			{

				// Read the entire file
				data = myFile.ReadToEnd();
			}
			root = XElement.Parse (data);
		} else {
			TextAsset xmlText = (TextAsset)Resources.Load("XML/SAVED_DESIGNS/" + sItem.userName + "_" + sItem.indexName);
			root = XElement.Parse (xmlText.ToString());
		}


		// typeOfShoes, heightOfShoes and isPlatform are required root attributes. Type and heel
		// height are passed to ModelMenager before the parts are chosen.
		string typeOfShoes = root.Attribute ("typeOfShoes").Value;
		string heightOfShoes = root.Attribute ("heightOfShoes").Value;
		bool isPlatform = bool.Parse(root.Attribute ("isPlatform").Value);
		ModelMenager modelManager = GameObject.Find ("ShoeStandScene").transform.FindChild ("HolderCamera").FindChild ("SceneCamera").GetComponent<ModelMenager> ();

		modelManager.SetTypeOfShoes(typeOfShoes);
		modelManager.SetHeightOfHeels(heightOfShoes);

		// Any of the four part elements may be absent, which gives null from the part parsers;
		// ResetSelection receives those nulls as they are, except for the front sole.
		FrontSole curSole  = ParseFrontSole (root.Element ("frontSole"));
		BackSole curBackSole = ParseBackSole (root.Element ("backSole"));
		FrontShoe curFShoe = ParseFrontShoe (root.Element ("frontShoe"));
		BackShoe curBShoe = ParseBackShoe (root.Element ("backShoe"));
		// A saved front sole takes isPlatform from the root attribute. Without one, the built-in
		// sole is chosen: index 0 (id -2) if the design is a platform, index 1 (id -3) if not.
		// SaveCurrentDesign writes a front sole only for "HighHeels", so other heights always
		// reach this fallback.
		if (curSole != null) {
			curSole.isPlatform = isPlatform;
		} else if (!isPlatform) {
			curSole = GlobalVariables.listTypeOfPlatform [1];
		} else {
			curSole = GlobalVariables.listTypeOfPlatform [0];
		}
		modelManager.ResetSelection (curBShoe, curBackSole, curSole, curFShoe);

		// <materials> is required. Each entry resolves to the shared catalog material with its id,
		// which is updated in place and handed to currentShoe.SetMaterial.
		XElement materials = root.Element ("materials");
		List<SubstanceMaterial> listOfMaterials = new List<SubstanceMaterial> ();
		IEnumerable<XElement> elements = materials.Elements ("material");
		MaterialMenager mm = GameObject.Find ("ShoeStandScene").transform.FindChild ("HolderCamera").FindChild ("SceneCamera").GetComponent<MaterialMenager> ();
		foreach (XElement item in elements) {
			GlobalVariables.currentShoe.SetMaterial(ParseMaterial (item,true));
		}
		// Runs once, after every material has been set on the shoe.
		mm.UpdateMaterialsWinAndroid ("");
		XElement decorations = root.Element ("decorations");
		IEnumerable<XElement> decorationElements = decorations.Elements ("decoration");
		List<Accessories> listAccesories = new List<Accessories> ();
		foreach (XElement decoration in decorationElements) {

			listAccesories.Add(ParseSavedAccessories(decoration));
		}
		// The parsed decorations replace the shoe's accessory list entirely.
		GlobalVariables.currentShoe.listOfAccessories = listAccesories;
	}

	public static void SaveCurrentDesign(int id){
		Debug.Log ("SaveCurrentDesign(" + id + ")");
		string userName = "";
		// Without a "user" key the user name is empty, so slot 5 is saved as "_5.xml".
		if (PlayerPrefs.HasKey ("user")) {
			userName = PlayerPrefs.GetString ("user");
		}

		string curSavedPath = Path.Combine (Parser.GetDataPath(), "SAVED_DESIGNS");
		if (!File.Exists (curSavedPath)) {
			Directory.CreateDirectory (curSavedPath);
		}
		curSavedPath = Path.Combine (curSavedPath, userName + "_" + id.ToString () + ".xml");
		Debug.Log ("SAVE " + curSavedPath);
		XElement root = new XElement ("shoes");
		bool isPlatform;
		// isPlatform is read from the front sole; with no front sole the design is saved as
		// non-platform.
		if (GlobalVariables.currentShoe.frontSole != null) {
			isPlatform = GlobalVariables.currentShoe.frontSole.isPlatform;
		} else {
			isPlatform = false;
		}
		root.SetAttributeValue ("typeOfShoes", GlobalVariables.currentShoe.typeOfShoes);
		root.SetAttributeValue ("heightOfShoes", GlobalVariables.currentShoe.heightOfHeels);
		root.SetAttributeValue ("isPlatform", isPlatform.ToString());
		if (GlobalVariables.currentShoe.frontShoe != null) {
			root.Add (SaveFrontShoe (GlobalVariables.currentShoe.frontShoe,true));
		}
		if (GlobalVariables.currentShoe.backShoe != null) {
			root.Add (SaveBackShoe (GlobalVariables.currentShoe.backShoe,true));
		}
		// The front sole is written only when heightOfHeels is exactly "HighHeels". The other
		// parts are written whenever they are set.
		if (GlobalVariables.currentShoe.frontSole != null && GlobalVariables.currentShoe.heightOfHeels == "HighHeels") {
			root.Add (SaveFrontSole (GlobalVariables.currentShoe.frontSole,true));
		}
		if (GlobalVariables.currentShoe.backSole != null) {
			root.Add (SaveBackSole (GlobalVariables.currentShoe.backSole,true));
		}

		XElement materials = new XElement ("materials");
		// Seven materials are written in a fixed order. Loading does not depend on this order,
		// because each entry is resolved by id.
		materials.Add (SaveMaterial (GlobalVariables.currentShoe.soleValues,true));
		materials.Add (SaveMaterial (GlobalVariables.currentShoe.accessoryValues,true));
		materials.Add (SaveMaterial (GlobalVariables.currentShoe.heelValues,true));
		materials.Add (SaveMaterial (GlobalVariables.currentShoe.insideValues,true));
		materials.Add (SaveMaterial (GlobalVariables.currentShoe.inSoleValues,true));
		materials.Add (SaveMaterial (GlobalVariables.currentShoe.metalValues,true));
		materials.Add (SaveMaterial (GlobalVariables.currentShoe.outsideValues,true));
		root.Add (materials);

		XElement decorations = new XElement ("decorations");

		// Iteration runs over a snapshot of the accessory dictionary's keys.
		List<GameObject> listAccesories = new List<GameObject> (GlobalVariables.currentShoe.accessories.Keys);
		foreach (GameObject go in listAccesories) {
			// The accessory name is the GameObject name up to the first underscore; "Bow_2(Clone)"
			// gives "Bow". A name without an underscore is used whole.
			Accessories accessory = new Accessories (go.name.Split (new char[]{ '_' })[0]);
				accessory.SetTransoform (go.transform);
				accessory.id = go.GetComponent<AccessoriesDescription>().idOfAccessoires;
				XElement acc = SaveOneAccessories (accessory);
				// meshName comes from the dictionary value for this GameObject.
				// ParseSavedAccessories requires this attribute.
				acc.SetAttributeValue ("meshName", GlobalVariables.currentShoe.accessories[go]);
				decorations.Add (acc);

		}
		root.Add (decorations);
		root.Save(curSavedPath);
		Debug.Log ("filePath " + curSavedPath);
		// The index entry is stamped with the current local time, then StartSave.xml is rewritten
		// with it.
		SaveItem curItem = new SaveItem (id,userName,DateTime.Now);
		SaveSaveItems(curItem);
	}

	public static void SaveSaveItems(SaveItem lastSaveItem){
		// Same directory handling as GetCurrentDesign: CreateDirectory runs and does nothing when
		// the folder exists.
		string curSavedPath = Path.Combine (Parser.GetDataPath(), "SAVED_DESIGNS");
		if (!File.Exists (curSavedPath)) {
			Directory.CreateDirectory (curSavedPath);
		}
		curSavedPath = Path.Combine (curSavedPath, "StartSave.xml");

		// StartSave.xml is rebuilt from scratch each time, from every entry in listSaveItem whose
		// indexName is not negative.
		XElement root = new XElement ("saves");
		foreach (SaveItem item in GlobalVariables.listSaveItem) {
			if (item.indexName >= 0) {
				root.Add (SaveItem (item));
			}
		}
		// The new entry is appended to both the file and the list. A null argument just rewrites
		// the existing index.
		if (lastSaveItem != null) {
			root.Add (SaveItem (lastSaveItem));
			GlobalVariables.listSaveItem.Add (lastSaveItem);
		}

		Debug.Log (root.ToString ());
		root.Save(curSavedPath);
		Debug.Log ("filePath " + curSavedPath);
	}

	/// <summary>
	/// Writes the date in the same "dd.MM.yyyy HH:mm:ss" invariant format that ParseSaveItem parses
	/// with ParseExact.
	/// </summary>
	private static XElement SaveItem(SaveItem sItem){
		XElement root = new XElement ("saveItem");
		root.SetAttributeValue ("indexName", sItem.indexName.ToString());
		root.SetAttributeValue ("userName", sItem.userName);
		root.SetAttributeValue ("date", sItem.date.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture));
		return root;
	}

	public static XElement GetRootXElementFromFile(string nameOfFIle){
		
		XElement root ;
		// The scene must contain a GameObject named "UiCanvasMainMenu" with a MenuManager, or this
		// line throws. With READ_FROM_PROJECT_XML set, the file is loaded as the Resources text
		// asset "XML/<name>" without an extension; a missing asset makes the cast result null and
		// ToString throws.
		if (GameObject.Find ("UiCanvasMainMenu").GetComponent<MenuManager> ().READ_FROM_PROJECT_XML) {
			TextAsset xmlText = (TextAsset)Resources.Load("XML/" + nameOfFIle);
			root = XElement.Parse(xmlText.ToString());
		} else {
			// Otherwise the file is read from savedXML/<name>.xml under the persistent data path;
			// StreamReader throws if it is missing.
			string curSavedPath = Path.Combine (Parser.GetDataPath(), "savedXML/" + nameOfFIle + ".xml");
			string data = "";
			using (System.IO.StreamReader myFile = new System.IO.StreamReader(curSavedPath))
			{
				// Read the entire file
				data = myFile.ReadToEnd();
			}
			root = XElement.Parse (data);
		}
		return root;
	}

	public static string GetPathForFile(string nameOfFIle){
		string curSavedPath;
		// Both branches build the same path, so the result is always savedXML/<name>.xml under the
		// persistent data path. The scene lookup still runs and needs the menu canvas.
		if (GameObject.Find ("UiCanvasMainMenu").GetComponent<MenuManager> ().READ_FROM_PROJECT_XML) {
			curSavedPath = Path.Combine (Parser.GetDataPath(), "savedXML/" + nameOfFIle + ".xml");
		} else {
			curSavedPath = Path.Combine (Parser.GetDataPath(), "savedXML/" + nameOfFIle + ".xml");
		}
		return curSavedPath;
	}


	public static void ParseColors(string nameOfFIle){
		// Each of the four colour collections is cleared in place, or created if null.
		if (GlobalVariables.listOfColors != null) {
			GlobalVariables.listOfColors.Clear ();
		} else {
			GlobalVariables.listOfColors = new List<MaterialColor> ();
		}
		if (GlobalVariables.dicOfColors != null) {
			GlobalVariables.dicOfColors.Clear ();
		} else {
			GlobalVariables.dicOfColors = new Dictionary<int,MaterialColor> ();
		}
		if (GlobalVariables.listOfColorCombinations != null) {
			GlobalVariables.listOfColorCombinations.Clear ();
		} else {
			GlobalVariables.listOfColorCombinations = new List<MaterialColorCombination> ();
		}
		if (GlobalVariables.dicOfColorCombinations != null) {
			GlobalVariables.dicOfColorCombinations.Clear ();
		} else {
			GlobalVariables.dicOfColorCombinations = new Dictionary<int, MaterialColorCombination> ();
		}
		XElement root = GetRootXElementFromFile(nameOfFIle);

		XElement colors = root.Element("colors");

		IEnumerable<XElement> colorsElements = colors.Elements("color");
		// listOfColors and, further down, listOfColorCombinations are then replaced with new
		// lists. Anything holding the previous references keeps the cleared ones.
		GlobalVariables.listOfColors = new List<MaterialColor> ();
		foreach (XElement item in colorsElements) {

			// Each component is read in 0–255 and divided by 255 for Unity's 0–1 Color. Example:
			// r="255" gives 1, and r="127.5" gives 0.5.
			float r = float.Parse(item.Attribute("r").Value,CultureInfo.InvariantCulture);
			float g = float.Parse(item.Attribute("g").Value,CultureInfo.InvariantCulture);
			float b = float.Parse(item.Attribute("b").Value,CultureInfo.InvariantCulture);
			float a = float.Parse(item.Attribute("a").Value,CultureInfo.InvariantCulture);
			Color c = new Color (r/255, g/255, b/255, a/255);
			MaterialColor colorM = new MaterialColor (c);
			int id = int.Parse(item.Attribute("id").Value);
			colorM.id = id;
			GlobalVariables.listOfColors.Add (colorM);
			// Dictionary.Add throws ArgumentException on a repeated colour id, stopping the parse
			// partway.
			GlobalVariables.dicOfColors.Add (colorM.id, colorM);
		}

		GlobalVariables.listOfColorCombinations = new List<MaterialColorCombination> ();

		XElement combinations = root.Element("combinations");

		IEnumerable<XElement> combinationsElements = combinations.Elements("combination");

		// Each combination needs id and price attributes; its <id> children become colour ids in
		// document order. A repeated combination id throws at the Add.
		foreach (XElement item in combinationsElements) {
			MaterialColorCombination col = new MaterialColorCombination();
			int id = int.Parse(item.Attribute("id").Value);
			int price = int.Parse(item.Attribute("price").Value);
			col.id = id;
			col.price = price;
			IEnumerable<XElement> ids = item.Elements("id");
			foreach (XElement col_id in ids) {
				col.colorCobinationIds.Add (int.Parse(col_id.Value));
			}
			GlobalVariables.listOfColorCombinations.Add (col);
			GlobalVariables.dicOfColorCombinations.Add (col.id, col);
		}
	}

	/// <summary>
	/// Logs every loaded colour. ParseColors must have run first, because the list may otherwise be
	/// null.
	/// </summary>
	public static void PrintColorsXML(){
		foreach (MaterialColor color in GlobalVariables.listOfColors) {
			Debug.Log(color.color.ToString ());
		}
	}

	public static void ParseMaterialXML(string nameOfFile){

		XElement root = GetRootXElementFromFile(nameOfFile);

		// Every material collection is replaced, then the OtherParts, Metal and Sole sections are
		// read in that order. The order of listOfAllMaterials is the order in which
		// SaveMaterialXML renumbers ids.
		GlobalVariables.listOfAllMaterials = new List<SubstanceMaterial> ();
		GlobalVariables.listOfMaterialsForOtherParts = new List<SubstanceMaterial> ();
		GlobalVariables.listOfMaterialsForMetal = new List<SubstanceMaterial> ();
		GlobalVariables.listOfMaterialsForSole = new List<SubstanceMaterial> ();
		GlobalVariables.dicOfAllMaterials = new Dictionary<int, SubstanceMaterial> ();

		SubstanceMaterial mat = new SubstanceMaterial ();
		XElement otherParts = root.Element ("OtherParts");

		IEnumerable<XElement> matElements = otherParts.Elements ("material");
		foreach (XElement item in matElements) {
			mat = ParseMaterial(item,false);
			// groupName comes from the section the entry sits in, not from the XML;
			// SaveMaterialXML uses it to choose the output section.
			mat.groupName = "OtherParts";
			GlobalVariables.listOfAllMaterials.Add (mat);
			GlobalVariables.listOfMaterialsForOtherParts.Add (mat);
			// Ids must be unique across all three sections, because a repeat makes
			// dicOfAllMaterials.Add throw.
			GlobalVariables.dicOfAllMaterials.Add (mat.id, mat);
		}

		XElement metal = root.Element ("Metal");
		IEnumerable<XElement> matElementsMetal = metal.Elements ("material");
		foreach (XElement item in matElementsMetal) {
			mat = ParseMaterial(item,false);
			mat.groupName = "Metal";
			GlobalVariables.listOfAllMaterials.Add (mat);
			GlobalVariables.listOfMaterialsForMetal.Add (mat);
			GlobalVariables.dicOfAllMaterials.Add (mat.id, mat);
		}

		XElement sole = root.Element ("Sole");
		IEnumerable<XElement> matElementsSole = sole.Elements ("material");
		foreach (XElement item in matElementsSole) {
			mat = ParseMaterial(item,false);
			mat.groupName = "Sole";
			GlobalVariables.listOfAllMaterials.Add (mat);
			GlobalVariables.listOfMaterialsForSole.Add (mat);
			GlobalVariables.dicOfAllMaterials.Add (mat.id, mat);
		}
	}

	/// <summary>
	/// A null element yields null. The catalog mode (fromSavedDesign false) builds a new material.
	/// The saved-design mode fetches the existing catalog object by id (KeyNotFoundException if
	/// unknown) and overwrites its combination id, materialName and reverse flag. That change is
	/// seen everywhere the shared object is used.
	/// </summary>
	private static SubstanceMaterial ParseMaterial(XElement root, bool fromSavedDesign){
		SubstanceMaterial ret = null;
		if (root != null) {
			int id = int.Parse(root.Attribute ("id").Value);
			int idOfCombination = -1;
			string materialName = string.Empty;
			bool reverseColorsCombination = false;
			if (fromSavedDesign) {
				ret = GlobalVariables.dicOfAllMaterials [id];
				idOfCombination = int.Parse (root.Element ("ColorCombinationId").Value);
				materialName = root.Attribute ("materialName").Value;
				reverseColorsCombination = bool.Parse(root.Element ("ReverseColorsCombination").Value);

				ret.idOfCombination = idOfCombination;
				ret.materialName = materialName;
				ret.reverseColorsComb = reverseColorsCombination;
			} else {
				int price = int.Parse(root.Attribute ("price").Value);
				int idOfDifTexture = int.Parse(root.Attribute ("idOfDiffuseTexture").Value);
				int idOfNormTexture = int.Parse(root.Attribute ("idOfNormalTexture").Value);
				ret = new SubstanceMaterial (id,price,idOfDifTexture,idOfNormTexture);
				ret.oneColor = bool.Parse (root.Attribute ("oneColor").Value);
				float shiness = float.Parse (root.Element("_Shininess").Value,CultureInfo.InvariantCulture);
				// The stored value is inverted: 0.2 in the file becomes a shininess of 0.8.
				// SaveMaterial writes 1 - shininess, so 0.8 goes back out as 0.2.
				ret.shininess = 1 - shiness;
				ret.diffuseTextureTileX = float.Parse (root.Element("diffuseTextureTileX").Value,CultureInfo.InvariantCulture);
				ret.diffuseTextureTileY = float.Parse (root.Element("diffuseTextureTileY").Value,CultureInfo.InvariantCulture);
			}
		}
		return ret;
	}

	/// <summary>
	/// forSave writes only the per-design fields that ParseMaterial's saved mode reads back:
	/// materialName, id, ColorCombinationId and ReverseColorsCombination. Otherwise it writes the
	/// catalog fields, which include the inverted _Shininess and the texture tiling.
	/// </summary>
	private static XElement SaveMaterial(SubstanceMaterial mat, bool forSave){
		XElement root = new XElement ("material");
		if (forSave) {
			root.SetAttributeValue ("materialName", mat.materialName);
			root.SetAttributeValue ("id", mat.id);
			root.Add (new XElement ("ColorCombinationId",mat.idOfCombination));
			root.Add (new XElement ("ReverseColorsCombination",mat.reverseColorsComb));
		} else {
			root.SetAttributeValue ("id", mat.id);
			root.SetAttributeValue ("price", mat.price);
			root.SetAttributeValue ("idOfDiffuseTexture", mat.idOfDiffuseTexture);
			root.SetAttributeValue ("idOfNormalTexture", mat.idOfNormalTexture);
			root.SetAttributeValue ("oneColor", mat.oneColor);
			root.Add (new XElement ("_Shininess", 1 - mat.shininess));
			root.Add (new XElement ("diffuseTextureTileX", mat.diffuseTextureTileX));
			root.Add (new XElement ("diffuseTextureTileY", mat.diffuseTextureTileY));
		}
		return root;
	}

}
