/*
 * Assembles a 3D shoe in the designer scene from four parts: back shoe, front shoe, back sole and
 * front sole. It does this by enabling and disabling named child meshes under ShoeStandScene, and
 * it records each choice on GlobalVariables.currentShoe. Placing one part often re-lays others: a
 * new back shoe re-lays the front shoe, the front shoe re-lays the soles in their pointy or
 * rounded form, and the sole methods re-apply the vertical offset for the heel height. Each shown
 * part set averages its mesh centers to place an anchor on the AccessoriesMenager found on the
 * same GameObject. The class also fills the build-mode scroll list and thumbnails, saves designs
 * with a square thumbnail, and captures share images while DisableUI hides or restores the canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class ModelMenager : MonoBehaviour {

	/// <summary>
	/// Local position of the Shoes object for each heel height. Keys are a heel height alone
	/// (platform soles) or the height plus "NotPlatform". TranslateModelByY reads this with the
	/// dictionary indexer, so an unknown key throws KeyNotFoundException.
	/// </summary>
	public Dictionary<string, Vector3> translateByYForHeights;
	/// <summary>
	/// Scroll tab currently shown: "backShoes", "backSoles", "frontShoes" or "frontSoles". Empty
	/// means no tab, which forces the next RefreshScrollHolderForParts call to rebuild the list.
	/// </summary>
	public string partOfShoe;
	/// <summary>
	/// Heel height that was active before the last SetHeightOfHeels call. It is only written here.
	/// </summary>
	public string previusHight;
	/// <summary>
	/// Cached lazily by DisableUI on first use.
	/// </summary>
	private GameObject canvasForDisable;
	/// <summary>
	/// Sibling component fetched in Start. Every part-placing method uses it, so none of them may
	/// run before Start.
	/// </summary>
	private AccessoriesMenager accessoriesMenagerScript;
	/// <summary>
	/// When true, the next RefreshScrollHolderForParts call rebuilds the list even for the same
	/// tab, then clears the flag.
	/// </summary>
	public bool refresh;

	/// <summary>
	/// Holds the latest share capture. SaveCurrentScreen destroys it before the next capture.
	/// </summary>
	private Texture2D texForShare;

	/// <summary>
	/// Textures destroyed by RefreshLoad before it rebuilds the load grid.
	/// </summary>
	public List<Texture2D> listOfLoadTextures;

	/// <summary>
	/// Awake loads the player and parses the XML data before any Start runs. This gives the
	/// GlobalVariables part lists a chance to be filled by the time selections are made.
	/// </summary>
	private void Awake()
	{
		listOfLoadTextures = new List<Texture2D> ();
		refresh = false;
		partOfShoe = string.Empty;

		canvasForDisable = null;

		SaveMenager.SetPlayer ();

		Parser.ParseXMLS ();
		// Seeds the design counter so that the first SaveCurrentDesign call reads 0 and saves as
		// id 1.
		if (!PlayerPrefs.HasKey ("idForDesignOfShoes")) {
			PlayerPrefs.SetInt ("idForDesignOfShoes", 0);
		}

		// Only the Y value differs between heights; X (0.019) and Z (-0.593) are shared. For
		// example, "KittenHeelsNotPlatform" raises the shoes to 0.324 instead of 0.401 for a
		// platform sole.
		translateByYForHeights = new Dictionary<string, Vector3>();
		translateByYForHeights.Add ("HighHeels", new Vector3(0.019f, 0.829f, -0.593f));
		translateByYForHeights.Add ("MediumHeels", new Vector3(0.019f, 0.651f, -0.593f));
		translateByYForHeights.Add ("KittenHeels", new Vector3(0.019f, 0.401f, -0.593f));

		translateByYForHeights.Add ("HighHeelsNotPlatform", new Vector3(0.019f, 0.612f, -0.593f));
		translateByYForHeights.Add ("MediumHeelsNotPlatform", new Vector3(0.019f, 0.540f, -0.593f));
		translateByYForHeights.Add ("KittenHeelsNotPlatform", new Vector3(0.019f, 0.324f, -0.593f));
	
	}

	// Use this for initialization
	void Start () {

		// manage memory
		if(SystemInfo.systemMemorySize < 650)
		{
			// On devices reporting under 650 MB of memory, a limit of 1 makes Unity drop the top
			// mipmap level, so textures render at half resolution.
			QualitySettings.masterTextureLimit = 1;
		}

		Application.targetFrameRate = 60;
		Input.multiTouchEnabled = false;
		// Must come from the same GameObject; the part-placing methods dereference this without a
		// null check.
		accessoriesMenagerScript = this.gameObject.GetComponent<AccessoriesMenager> ();
	}

	/// <summary>
	/// Thin pass-through to SaveMenager for UI event bindings.
	/// </summary>
	public void AddMoney(int count)
	{
		SaveMenager.AddMoney (count);
	}

	public void RemovePurchedItems()
	{
		SaveMenager.DeletePurchedItems ();
	}

	/// <summary>
	/// Picks one of four shadow textures. Only "HighHeels" gets the high-sole variants; every other
	/// height, including MediumHeels, uses the kitten-sole shadow. The pointy flag of the current
	/// front shoe selects the pointy form of either.
	/// </summary>
	public void SetShadow()
	{
		// The scene path is fixed. A missing ShoeStandScene, RotationHolder or Shadow object ends
		// in a NullReferenceException.
		GameObject Shadow = GameObject.Find ("ShoeStandScene").transform.FindChild ("RotationHolder").FindChild ("Shadow").gameObject;

		Shadow.GetComponent<Renderer> ().enabled = true;

		string path = "Shadows/";
		if(GlobalVariables.currentShoe.heightOfHeels == "HighHeels")
		{
			if(GlobalVariables.currentShoe.frontShoe.pointy)
			{
				path += "ShadowHighSolePointy";
			}else
			{
				path += "ShadowHighSole";
			}
		}else
		{
			if(GlobalVariables.currentShoe.frontShoe.pointy)
			{
				path += "ShadowKittenSolePointy";
			}else
			{
				path += "ShadowKittenSole";
			}
		}

		// Resources.Load yields null if no asset exists at the path. The material then receives a
		// null _MainTex.
		Texture2D newTex = Resources.Load<Texture2D>(path);
		Shadow.GetComponent<Renderer> ().material.SetTexture ("_MainTex", newTex);

	}

	/// <summary>
	/// Sets the flag read by RotationOfModel. SetHeightOfHeels sets it to true, and this file never
	/// sets it back to false.
	/// </summary>
	public void DisableRotationOfModel(bool disable)
	{
		RotationOfModel modelRotation = GameObject.Find ("RotationHolder").GetComponent<RotationOfModel> ();

		modelRotation.disableRotationOfModel = disable;


	}

	/// <summary>
	/// Moves the shoe meshes to the stored offset for the key. For example, "HighHeels" places
	/// Shoes at (0.019, 0.829, -0.593).
	/// </summary>
	public void TranslateModelByY(string key)
	{
		Vector3 translationValue = translateByYForHeights [key];

		GameObject shoes = GameObject.Find ("ShoeStandScene").transform.FindChild ("RotationHolder").FindChild ("Shoes").gameObject;

		shoes.transform.localPosition = translationValue;

		// Decorations only follow the vertical lift. With the same key, they end at (0, 0.829, 0),
		// not at the shoes' X and Z.
		translationValue.x = 0;
		translationValue.z = 0;

		GameObject decoreations = GameObject.Find ("ShoeStandScene").transform.FindChild ("RotationHolder").FindChild ("Decorations").transform.gameObject;

		if (decoreations != null) {
			decoreations.transform.localPosition = translationValue;
		}
	}

	/// <summary>
	/// Switches the heel height. The order matters: accessories and meshes are cleared first, while
	/// heightOfHeels still names the old height. ShowDisableModel builds its search path from that
	/// value, so clearing after the change would search the new height's hierarchy.
	/// </summary>
	public void SetHeightOfHeels(string height)
	{
		previusHight = GlobalVariables.currentShoe.heightOfHeels;

		accessoriesMenagerScript.ClearAllAccesories ();

		DisableRotationOfModel (true);
		ClearModel ();

		// From here on, every mesh lookup uses the new height's subtree.
		GlobalVariables.currentShoe.heightOfHeels = height;

		TranslateModelByY (height);

		GameObject parent = GameObject.Find ("UiCanvasMainMenu");

		// Boots have no separate back shoe, so the BackShoe button in BuildMode2 is hidden for
		// them and shown for other types.
		if (GlobalVariables.currentShoe.typeOfShoes == "boots") {
			parent.transform.FindChild ("BuildMode2").FindChild ("BackShoe").gameObject.SetActive (false);
		} else {
			parent.transform.FindChild ("BuildMode2").FindChild ("BackShoe").gameObject.SetActive (true);
		}

		accessoriesMenagerScript.ResetPostionsOfCeneters ();
	}

	/// <summary>
	/// Clears the model, then fills every part with its catalogue default through the four-argument
	/// overload.
	/// </summary>
	public void ResetSelection()
	{
		ClearModel ();
		ResetSelection (null, null, null, null);
	}

	/// <summary>
	/// Any null argument is replaced by the first catalogue entry. The front shoe comes from
	/// dicFrontShoes[type]; the front sole comes from listFrontSoles for HighHeels and from
	/// listTypeOfPlatform otherwise; the back sole comes from listBackSoles[0]; the back shoe comes
	/// from dicBackShoes[type][0] only when that list is non-empty. Indexing an empty list throws.
	/// </summary>
	public void ResetSelection(BackShoe bShoe, BackSole bSole, FrontSole fSole, FrontShoe fShoe)
	{
		ClearModel ();
		// Resets the stored selection. The "!= current" checks in the Set methods then see every
		// default as a new part and lay it out.
		GlobalVariables.currentShoe.ResetSelection ();


		if (fShoe == null) {
			fShoe = new FrontShoe ();
			fShoe = GlobalVariables.dicFrontShoes [GlobalVariables.currentShoe.typeOfShoes][0];
		}

		if (fSole == null) {
			fSole = new FrontSole ();
			if (GlobalVariables.currentShoe.heightOfHeels == "HighHeels") {
				fSole = GlobalVariables.listFrontSoles [0];
			} else {
				fSole = GlobalVariables.listTypeOfPlatform [0];
			}
		}

		if (bSole == null) {
			bSole = new BackSole ();
			bSole = GlobalVariables.listBackSoles [0];
		}

		// If the back-shoe list for the type is empty, a fresh BackShoe is kept. The boots branch
		// below never uses it.
		if (bShoe == null) {
			bShoe = new BackShoe ();
			if (GlobalVariables.dicBackShoes [GlobalVariables.currentShoe.typeOfShoes].Count != 0) {
				bShoe = GlobalVariables.dicBackShoes [GlobalVariables.currentShoe.typeOfShoes] [0];
			}
		}


		// Placement order differs by type. Boots lay the front shoe, then the back sole, then the
		// front sole, and skip the back shoe. Regular shoes and sandals lay the front sole first
		// (forced), then the front shoe, back shoe and back sole, so that each step finds the
		// parts it reads already set. Any other type places nothing.
		if (GlobalVariables.currentShoe.typeOfShoes == "boots") {
			// front shoe
			SetFrontShoeBootOnModel(fShoe);
			SetBackSoleOnModel (bSole, false,false);
			SetFrontSoleOnModel (fSole, false, false);
		}else if(GlobalVariables.currentShoe.typeOfShoes == "regular" || GlobalVariables.currentShoe.typeOfShoes == "sandals")
		{
			SetFrontSoleOnModel (fSole, false,true);
			SetFrontShoeOnModel (fShoe, false);
			SetBackShoeOnModel (bShoe);
			SetBackSoleOnModel (bSole, false,false);
		}
			

		// Returns the camera from any part focus and zoom after the rebuild.
		accessoriesMenagerScript.SetModelFocus (false);
		accessoriesMenagerScript.Zoom (false);
	}

	/// <summary>
	/// Hides every mesh group of the current selection but leaves the part references on
	/// currentShoe in place. Front shoes own both a Front and a Middle group, so both are hidden.
	/// </summary>
	public void ClearModel()
	{
		GlobalVariables.currentShoe.hasAccessoryMat = false;
		// Skipped until both type and height are set, because ShowDisableModel needs the height to
		// build its path.
		if (GlobalVariables.currentShoe.typeOfShoes != string.Empty && GlobalVariables.currentShoe.heightOfHeels != string.Empty) {
			
			if (GlobalVariables.currentShoe.backShoe != null) {
				ShowDisableModel (GlobalVariables.currentShoe.backShoe.groupName, "Back", string.Empty, false);
			}
			if (GlobalVariables.currentShoe.frontShoe != null) {
				ShowDisableModel (GlobalVariables.currentShoe.frontShoe.groupName, "Front", string.Empty, false);
				ShowDisableModel (GlobalVariables.currentShoe.frontShoe.groupName, "Middle", string.Empty, false);
			}
			if (GlobalVariables.currentShoe.backSole != null) {
				ShowDisableModel (GlobalVariables.currentShoe.backSole.groupName, "Back", string.Empty, false);
			}
			if (GlobalVariables.currentShoe.frontSole != null) {
				ShowDisableModel (GlobalVariables.currentShoe.frontSole.groupName, "Front", string.Empty, false);
			}
		}
	}

	/// <summary>
	/// Only records the type. Nothing is rebuilt until a later ResetSelection or Set call.
	/// </summary>
	public void SetTypeOfShoes(string type)
	{
		GlobalVariables.currentShoe.typeOfShoes = type;
	}

	/// <summary>
	/// Captures a square thumbnail for saved design id. Waiting for end of frame lets ReadPixels
	/// see the finished frame, which SaveCurrentDesign rendered with the canvas disabled.
	/// </summary>
	IEnumerator SaveFrame(int id)
	{
		yield return new WaitForEndOfFrame ();

		// The square side equals the screen height and is cut from the middle of the screen. On
		// 1920x1080, the rect starts at x = (1920-1080)/2 = 420 and spans 1080x1080. A portrait
		// screen gives a negative x.
		Texture2D tex = new Texture2D (Screen.height, Screen.height, TextureFormat.RGB24, false);
		tex.ReadPixels (new Rect ((Screen.width - Screen.height) / 2, 0, Screen.height, Screen.height), 0,0);
		tex.Apply ();
		// Rescales the texture in place to 256x256 before PNG encoding.
		TextureScale.Bilinear (tex, 256, 256);
		byte[] bytes = tex.EncodeToPNG();

		string playerUserName = string.Empty;
		if (PlayerPrefs.HasKey ("user")) {
			playerUserName = PlayerPrefs.GetString ("user");
		}

		// Thumbnails go to SAVED_DESIGNS/thumbnails under Parser.GetDataPath() and are named
		// "<user>_<id>.png". The user part is empty when no "user" preference exists.
		string filePath = Path.Combine(Parser.GetDataPath(), "SAVED_DESIGNS/thumbnails");

		// File.Exists is false for a directory, so CreateDirectory runs on every save. It leaves
		// an existing directory as it is.
		if(!File.Exists(filePath))
		{
			Directory.CreateDirectory (filePath);
		}

		filePath = Path.Combine(filePath, playerUserName + "_" + id.ToString() + ".png");

		File.WriteAllBytes(filePath, bytes);

		// The texture is destroyed one frame later. Re-enabling the canvas (DisableUI(true,
		// false)) after the write restores the UI hidden by SaveCurrentDesign.
		yield return new WaitForEndOfFrame ();
		Destroy (tex);
		DisableUI (true, false);
	}

	/// <summary>
	/// Puts the canvas into share mode first, which shows the watermark and hides the BuildMode4
	/// controls. The coroutine then captures that frame.
	/// </summary>
	public void GetCurrentScreen()
	{
		DisableUI (false, true);

		StartCoroutine (SaveCurrentScreen ());
	}

	/// <summary>
	/// Makes two captures. The first is the full screen, shown as a cropped sprite in the share
	/// preview and written as one PNG. The second is a centered square taken after the watermark
	/// frame is narrowed to that square, written as another PNG. UI is restored at the end.
	/// </summary>
	IEnumerator SaveCurrentScreen()
	{
		yield return new WaitForEndOfFrame ();

		GameObject image = GameObject.Find ("UiCanvasMainMenu").gameObject.transform.FindChild ("BuildMode4").FindChild ("SharePicture").FindChild ("Photo").FindChild ("Image1").gameObject;

		if (image != null) {
			Image photo = image.GetComponent<Image> ();
			// The previous preview sprite owns the first texture of the last run, and texForShare
			// holds that run's square capture. Both are destroyed so that repeated shares do not
			// keep old textures alive.
			if (photo.sprite != null) {
				Destroy (photo.sprite.texture);
				Destroy (photo.sprite);
				Destroy (texForShare);
			}

			int width = Screen.width;
			int height = Screen.height;

			texForShare = new Texture2D (width, height, TextureFormat.RGB24, false);

			texForShare.ReadPixels (new Rect (0, 0, width, height), 0, 0);
			texForShare.Apply ();

			Sprite sprite = new Sprite ();
			// The preview is a square 80% of the screen height, placed 15% from the bottom. On
			// 1920x1080, newHeight = 1080-216 = 864, x = (1920-864)/2 = 528, y = 162, giving an
			// 864x864 rect.
			int newHeight = texForShare.height - (int)(texForShare.height*0.2f);
			int x = (width - newHeight) / 2;
			sprite = Sprite.Create (texForShare, new Rect (x, (int)(texForShare.height * 0.15f), newHeight,newHeight), new Vector2 (0, 0));

			photo.sprite = sprite;
			byte[] bytes = texForShare.EncodeToPNG ();
			// Writes the full-screen capture, not the cropped preview.
			File.WriteAllBytes (Parser.GetDataPath() +"/SaveForShareFacebookTwiter.png", bytes);

			// Squeezes the watermark frame horizontally to the central square before the second
			// capture. On 1920x1080, sizeX = 1-1080/1920 = 0.4375, so the anchors run from 0.21875
			// to 0.78125, exactly the 1080-pixel square that starts at offsetX = 420.
			RectTransform rect = GameObject.Find("UiCanvasMainMenu").transform.FindChild("WaterMark").FindChild("Paspartu").GetComponent<RectTransform>();

			int offsetX = (width - height) / 2;
			float sizeX =  1f - (height / (float)width);

			rect.anchorMax = new Vector2(1 - sizeX/2f, 1);
			rect.anchorMin = new Vector2(sizeX/2f, 0);
			rect.sizeDelta = new Vector2 (1, 1);

			// A frame passes so the re-anchored frame is drawn before ReadPixels. The new
			// texForShare replaces the reference to the first capture, which stays alive through
			// the preview sprite.
			yield return new WaitForEndOfFrame ();
			texForShare = new Texture2D (height, height, TextureFormat.RGB24, false);
			texForShare.ReadPixels (new Rect (offsetX, 0, height, height), 0, 0);
			texForShare.Apply ();

			// Restores the full-screen anchors once the square is read.
			rect.anchorMax = new Vector2(1, 1);
			rect.anchorMin = new Vector2(0, 0);
			rect.sizeDelta = new Vector2 (1, 1);

			bytes = texForShare.EncodeToPNG ();
			File.WriteAllBytes (Parser.GetDataPath()+"/SaveForShareInstagram.png", bytes);

			yield return new WaitForEndOfFrame ();

			MenuManager menuManagerScript = GameObject.Find ("UiCanvasMainMenu").GetComponent<MenuManager> ();

			Animator sharePicure = GameObject.Find ("UiCanvasMainMenu").transform.FindChild ("BuildMode4").FindChild ("SharePicture").GetComponent<Animator>();

				
			menuManagerScript.PlayStopAnimationShare (sharePicure);
		
		}

		// Runs even when the preview image is missing, so the canvas never stays in share mode.
		DisableUI (true, true);

	}

	/// <summary>
	/// Increments the stored counter and saves it at once, so each save gets a new id even if the
	/// app quits. Because Awake seeds the key, the -1 fallback is used only if the key was deleted
	/// in between.
	/// </summary>
	public void SaveCurrentDesign()
	{
		ZenvirixCMS.Instance.StartCMSAction ("Save");
		int id = -1;
		if (PlayerPrefs.HasKey ("idForDesignOfShoes")) {
			id = PlayerPrefs.GetInt ("idForDesignOfShoes");
			id++;
			PlayerPrefs.SetInt ("idForDesignOfShoes", id);
			PlayerPrefs.Save ();
		}
		// Writes the design data before the canvas is hidden and the thumbnail coroutine starts.
		// Thumbnail and data share the same id.
		Parser.SaveCurrentDesign (id);
		DisableUI (false, false);
		StartCoroutine (SaveFrame(id));
	}

	/// <summary>
	/// The flag is named disable, but true enables the UI and false hides it. In share mode, true
	/// hides the WaterMark and shows the BuildMode4 children (except SharePicture) and Panel; false
	/// does the reverse. Outside share mode, only the Canvas component is toggled, and the children
	/// keep their state.
	/// </summary>
	public void DisableUI(bool disable, bool sharePhoto)
	{
		if (canvasForDisable == null) {
			canvasForDisable = GameObject.Find ("UiCanvasMainMenu").gameObject;
		}

		if (sharePhoto) {
			foreach (Transform child in canvasForDisable.transform) {
				if (child.name == "WaterMark") {
					child.gameObject.SetActive (!disable);
				}
				if (child.name == "BuildMode4") {
					foreach (Transform child0 in child.transform) {
						if (child0.name != "SharePicture") {
							child0.gameObject.SetActive(disable);
						}
					}
				}
				if (child.name == "Panel") {
					child.gameObject.SetActive (disable);
				}
			}
		} else {
			Canvas canvasStandard = canvasForDisable.GetComponent<Canvas> ();
			canvasStandard.enabled = disable;
		}
	}

	/// <summary>
	/// Clearing partOfShoe makes the next tab press rebuild the scroll list. The center object is
	/// moved back to its default spot, the same position SetFrontShoeOnModel uses.
	/// </summary>
	public void ResetCameraPosition()
	{
		partOfShoe = string.Empty;
		accessoriesMenagerScript.center.transform.position = new Vector3 (-4000, 0.5f, -11.6f);
	}

	/// <summary>
	/// Rebuilds the load grid from GlobalVariables.listSaveItem. The inactive LoadButtonEmpty child
	/// serves as the template and is the only child kept.
	/// </summary>
	public void RefreshLoad()
	{
		GameObject currentGrid = GameObject.Find ("UiCanvasMainMenu").transform.FindChild ("Load").FindChild ("GRID").FindChild("VerticalGrid").FindChild("LoadHolder").FindChild("Image").FindChild("Panel").FindChild("Panel").gameObject;

		GameObject button = currentGrid.transform.FindChild ("LoadButtonEmpty").gameObject;

		foreach (Texture2D tex in listOfLoadTextures) {
			Destroy (tex);
		}

		// Destroy is deferred to the end of the frame, so this loop can safely enumerate while
		// marking children for removal.
		foreach (Transform child in currentGrid.transform) {
			if (child.name != "LoadButtonEmpty") {
				Destroy (child.gameObject);
			}
		}
			

		foreach (SaveItem saveItem in GlobalVariables.listSaveItem) {
			Debug.Log ("LOAD ITEM " + saveItem.indexName);

			// Each clone is activated because the template is kept inactive. The name
			// "Button_<indexName>" ties the button to its save item.
			GameObject itemNew = Instantiate (button);
			itemNew.SetActive (true);
			itemNew.GetComponent<ScrollItem> ().SetSaveItem (saveItem);
			itemNew.name = "Button_" + saveItem.indexName;
			itemNew.transform.SetParent (currentGrid.transform);
				
		}
			

	}

	/// <summary>
	/// Loads the icon for part from Resources and puts it in the matching BuildMode2 circle. For
	/// soles on HighHeels, front and back use separate BACK and FRONT folders. Other heights share
	/// one folder. Shoe parts use a folder by type, and any type other than boots or regular falls
	/// to SANDALS. For example, a back sole with id "3" on KittenHeels loads
	/// "Screens/SOLES/KittenHeels/3".
	/// </summary>
	public void RefreshThumbnails(PartOfShoe part, string partOfShoe)
	{
		if (part != null) {
			string type = GlobalVariables.currentShoe.typeOfShoes;
			string height = GlobalVariables.currentShoe.heightOfHeels;
			string path = string.Empty;
			if (partOfShoe == "frontSoles" || partOfShoe == "backSoles") {
				if (height == "HighHeels") {
					if (partOfShoe == "backSoles") {
						path = "Screens/SOLES/" + height + "/BACK/";
					}
					if (partOfShoe == "frontSoles") {
						path = "Screens/SOLES/" + height + "/FRONT/";
					}
				} else {
					path = "Screens/SOLES/" + height + "/";
				}
			}else if(type == "boots")
			{
				path = "Screens/BOOTS/" + height + "/";
			}else if(type == "regular")
			{
				path = "Screens/REGULAR/" + height + "/";
			}else
			{
				path = "Screens/SANDALS/" + height + "/";
			}

			// Relies on part.id turning into the file name. A missing asset leaves the current
			// icon unchanged.
			path = path + part.id;

			Texture2D icon = Resources.Load<Texture2D> (path);

			if (icon != null) {
				GameObject buildMode2 = GameObject.Find ("UiCanvasMainMenu").transform.FindChild ("BuildMode2").gameObject;
				Image imageFrom = null;
				Sprite spriteNeWSprite = null;
				// A name outside the four cases leaves both locals null, so the guard below skips
				// the assignment.
				switch (partOfShoe) {
				case "frontShoes":
					imageFrom = buildMode2.transform.FindChild("FrontShoe").FindChild ("Circle").FindChild ("Mask").FindChild ("Image").GetComponent<Image> ();
					spriteNeWSprite = Sprite.Create (icon, new Rect (0, 0, icon.width, icon.height), new Vector2 (0, 0));
					break;
				case "frontSoles":
					imageFrom = buildMode2.transform.FindChild("FrontSole").FindChild ("Circle").FindChild ("Mask").FindChild ("Image").GetComponent<Image> ();
					spriteNeWSprite = Sprite.Create (icon, new Rect (0, 0, icon.width, icon.height), new Vector2 (0, 0));
					break;
				case "backShoes":
					imageFrom = buildMode2.transform.FindChild("BackShoe").FindChild ("Circle").FindChild ("Mask").FindChild ("Image").GetComponent<Image> ();
					spriteNeWSprite = Sprite.Create (icon, new Rect (0, 0, icon.width, icon.height), new Vector2 (0, 0));
					break;
				case "backSoles":
					imageFrom = buildMode2.transform.FindChild("BackSole").FindChild ("Circle").FindChild ("Mask").FindChild ("Image").GetComponent<Image> ();
					spriteNeWSprite = Sprite.Create (icon, new Rect (0, 0, icon.width, icon.height), new Vector2 (0, 0));
					break;
				}

				if (spriteNeWSprite != null && imageFrom != null) {
					imageFrom.sprite = spriteNeWSprite;
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds the scroll list for the current partOfShoe tab and inserts native ads between
	/// items. Any child whose name contains NATIVE is passed to the ad manager before the clearing
	/// loop runs, and everything except the ButtonEmpty template is then destroyed.
	/// </summary>
	public void RefreshScrollHolder()
	{
		GameObject parent = GameObject.Find ("UiCanvasMainMenu");
		GameObject scroll = parent.transform.FindChild("BuildMode2").FindChild("SCROLLholder").FindChild("ScrollMesh").FindChild("Scroll").gameObject;

		GameObject button = scroll.transform.FindChild ("ButtonEmpty").gameObject;

		foreach (Transform child in scroll.transform) {
			if (child.name.Contains ("NATIVE")) {
				FacebookNativeManager.Instance.SetNativeAdBtn (child.gameObject);
			}
		}
		foreach (Transform child in scroll.transform) {
			if (child.name != "ButtonEmpty") {
				Destroy (child.gameObject);
			}
		}

		// Counting starts at 1, so an ad follows item numbers divisible by stepForNativeAds. With
		// a step of 3, ads appear after the 3rd, 6th and 9th items. A step of 0 throws
		// DivideByZeroException.
		int currentIndex = 1;
		if ("backShoes" == partOfShoe) {
			foreach (BackShoe item in GlobalVariables.dicBackShoes[GlobalVariables.currentShoe.typeOfShoes]) {
				GameObject itemNew = Instantiate (button);
				itemNew.SetActive (true);
				itemNew.GetComponent<ScrollItem> ().SetBackShoe (item);
				itemNew.transform.SetParent (scroll.transform);
				itemNew.transform.localScale = new Vector3 (1, 1, 1);
				// GetNativeAd may return null, in which case the slot is skipped without shifting
				// later positions.
				if (currentIndex % GlobalVariables.stepForNativeAds == 0) {
					GameObject facebookAd = FacebookNativeManager.Instance.GetNativeAd ();
					if (facebookAd != null) {
						facebookAd.GetComponent<LayoutElement> ().minHeight = 150;
						facebookAd.GetComponent<LayoutElement> ().minWidth = 286;
						facebookAd.transform.SetParent (scroll.transform);
						facebookAd.transform.localScale = new Vector3(1,1,1);
					}
				}
				currentIndex++;
			}
		} else if ("backSoles" == partOfShoe) {
			foreach (BackSole item in GlobalVariables.listBackSoles) {
				GameObject itemNew = Instantiate (button);
				itemNew.SetActive (true);
				itemNew.GetComponent<ScrollItem> ().SetBackSole (item);
				itemNew.transform.SetParent (scroll.transform);
				itemNew.transform.localScale = new Vector3 (1, 1, 1);
				if (currentIndex % GlobalVariables.stepForNativeAds == 0) {
					GameObject facebookAd = FacebookNativeManager.Instance.GetNativeAd ();
					if (facebookAd != null) {
						facebookAd.GetComponent<LayoutElement> ().minHeight = 150;
						facebookAd.GetComponent<LayoutElement> ().minWidth = 286;
						facebookAd.transform.SetParent (scroll.transform);
						facebookAd.transform.localScale = new Vector3(1,1,1);
					}
				}
				currentIndex++;
			}
		} else if ("frontShoes" == partOfShoe) {
			foreach (FrontShoe item in GlobalVariables.dicFrontShoes[GlobalVariables.currentShoe.typeOfShoes]) {
				GameObject itemNew = Instantiate (button);
				itemNew.SetActive (true);
				itemNew.GetComponent<ScrollItem> ().SetFrontShoe (item);
				itemNew.transform.SetParent (scroll.transform);
				itemNew.transform.localScale = new Vector3 (1, 1, 1);
				if (currentIndex % GlobalVariables.stepForNativeAds == 0) {
					GameObject facebookAd = FacebookNativeManager.Instance.GetNativeAd ();
					if (facebookAd != null) {
						facebookAd.GetComponent<LayoutElement> ().minHeight = 150;
						facebookAd.GetComponent<LayoutElement> ().minWidth = 286;
						facebookAd.transform.SetParent (scroll.transform);
						facebookAd.transform.localScale = new Vector3(1,1,1);
					}
				}
				currentIndex++;
			}
		} else if ("frontSoles" == partOfShoe) {
			// Front soles come from listFrontSoles for HighHeels and from listTypeOfPlatform for
			// every other height, the same split used by ResetSelection.
			if (GlobalVariables.currentShoe.heightOfHeels == "HighHeels") {
				foreach (FrontSole item in GlobalVariables.listFrontSoles) {
					GameObject itemNew = Instantiate (button);
					itemNew.SetActive (true);
					itemNew.GetComponent<ScrollItem> ().SetFrontSole (item);
					itemNew.transform.SetParent (scroll.transform);
					itemNew.transform.localScale = new Vector3 (1, 1, 1);
					if (currentIndex % GlobalVariables.stepForNativeAds == 0) {
						GameObject facebookAd = FacebookNativeManager.Instance.GetNativeAd ();
						if (facebookAd != null) {
							facebookAd.GetComponent<LayoutElement> ().minHeight = 150;
							facebookAd.GetComponent<LayoutElement> ().minWidth = 286;
							facebookAd.transform.SetParent (scroll.transform);
							facebookAd.transform.localScale = new Vector3(1,1,1);
						}
					}
					currentIndex++;
				}
			} else {
				foreach (FrontSole item in GlobalVariables.listTypeOfPlatform) {
					GameObject itemNew = Instantiate (button);
					itemNew.SetActive (true);
					itemNew.GetComponent<ScrollItem> ().SetFrontSole (item);
					itemNew.transform.SetParent (scroll.transform);
					itemNew.transform.localScale = new Vector3 (1, 1, 1);
					if (currentIndex % GlobalVariables.stepForNativeAds == 0) {
						GameObject facebookAd = FacebookNativeManager.Instance.GetNativeAd ();
						if (facebookAd != null) {
							facebookAd.GetComponent<LayoutElement> ().minHeight = 150;
							facebookAd.GetComponent<LayoutElement> ().minWidth = 286;
							facebookAd.transform.SetParent (scroll.transform);
							facebookAd.transform.localScale = new Vector3(1,1,1);
						}
					}
					currentIndex++;
				}
			}
		}

		// Marks the current choice once the new buttons exist.
		RefreshSelectionOfModel ();

	}

	/// <summary>
	/// Turns on the "Selected" image of each scroll item whose part id equals the current part for
	/// the active tab, and turns it off on all others. Ad entries and the template are skipped.
	/// </summary>
	public void RefreshSelectionOfModel()
	{
		GameObject parent = GameObject.Find ("UiCanvasMainMenu");
		GameObject scroll = parent.transform.FindChild("BuildMode2").FindChild("SCROLLholder").FindChild("ScrollMesh").FindChild("Scroll").gameObject;

		foreach (Transform child in scroll.transform) {
			if (child.name != "ButtonEmpty" && !child.name.Contains("NATIVE")) {
				ScrollItem item = child.GetComponent<ScrollItem> ();

				bool isTheSame = false;

				if (item == null) {
					continue;
				}

				if ("backShoes" == partOfShoe) {
					// Only the front-sole case checks the current part for null. The other three
					// read currentShoe's part id directly.
					if (item.currentBackShoe != null && item.currentBackShoe.id == GlobalVariables.currentShoe.backShoe.id) {
						isTheSame = true;
					}
				} else if ("backSoles" == partOfShoe) {
					if (item.currentBackSole != null && item.currentBackSole.id == GlobalVariables.currentShoe.backSole.id) {
						isTheSame = true;
					}
				} else if ("frontShoes" == partOfShoe) {
					if (item.currentFrontShoe != null && item.currentFrontShoe.id == GlobalVariables.currentShoe.frontShoe.id) {
						isTheSame = true;
					}
				} else if ("frontSoles" == partOfShoe) {
					if (item.currentFrontSole != null && GlobalVariables.currentShoe.frontSole != null && item.currentFrontSole.id == GlobalVariables.currentShoe.frontSole.id) {
						isTheSame = true;
					}
				}

				if (isTheSame) {
					child.transform.FindChild ("Selected").GetComponent<Image> ().enabled = true;
				} else {
					child.transform.FindChild ("Selected").GetComponent<Image> ().enabled = false;
				}
			}
		}


	}

	/// <summary>
	/// Lets UI events force the next tab refresh; RefreshScrollHolderForParts clears the flag.
	/// </summary>
	public void SetRefresh (bool refresh)
	{
		this.refresh = refresh;

	}

	/// <summary>
	/// Rebuilds the list only when there was no tab, when refresh is set, or when the tab changed.
	/// Pressing the same tab twice keeps the existing buttons. The camera then focuses on the
	/// chosen part.
	/// </summary>
	public void RefreshScrollHolderForParts(string partOfShoe)
	{
		string lastPartOfShoe = this.partOfShoe;
		if (this.partOfShoe == string.Empty || refresh || this.partOfShoe != partOfShoe) {
			this.partOfShoe = partOfShoe;
			RefreshScrollHolder ();
			refresh = false;
		}

		MenuManager MenuManagerScript = GameObject.Find ("UiCanvasMainMenu").GetComponent<MenuManager>();
		// MenuManager.sameButton becomes true when the tab differs from the previous one and false
		// when the same tab is pressed again.
		if (MenuManagerScript != null && lastPartOfShoe != partOfShoe) {
			MenuManagerScript.sameButton = true;
		} else if (MenuManagerScript != null) {
			MenuManagerScript.sameButton = false;
		}

		this.partOfShoe = partOfShoe;

		// Camera focus is reset only when the view is not zoomed in; SetFocus then targets the
		// part.
		if (!accessoriesMenagerScript.zoomIN) {
			accessoriesMenagerScript.SetModelFocus (false);
		}
		accessoriesMenagerScript.SetFocus (partOfShoe);
	}

	/// <summary>
	/// Places a back shoe. When it differs from the current one, old accessories are removed and
	/// the old Back group is hidden. Each listed piece is shown and scanned for Metal and Accessory
	/// materials, and the average of the piece centers sets centarOfBackShoe. The front shoe is
	/// then re-laid, because its middle pieces depend on the back shoe.
	/// </summary>
	public void SetBackShoeOnModel(BackShoe bShoe)
	{
		// The thumbnail is refreshed even when the same part is selected again.
		RefreshThumbnails (bShoe, "backShoes");

		if (bShoe != GlobalVariables.currentShoe.backShoe) {

			if (GlobalVariables.currentShoe.backShoe != null) {
				accessoriesMenagerScript.RemoveAccessoriesForBShoe (GlobalVariables.currentShoe.backShoe, bShoe, GlobalVariables.currentShoe.frontShoe);
			}

			if (GlobalVariables.currentShoe.backShoe != null) {
				ShowDisableModel (GlobalVariables.currentShoe.backShoe.groupName, "Back", string.Empty, false);
			}
			if (bShoe != null) {

				Vector3 center = new Vector3 (0, 0, 0);
				int count = 0;
				// etap III
				foreach (string shoe in bShoe.listPart) {
					// Mesh names join objectName, heel height, "Back" and the piece name. For
					// example, objectName "Strap", height "HighHeels" and piece "1" give
					// "StrapHighHeelsBack1".
					string name = bShoe.objectName + GlobalVariables.currentShoe.heightOfHeels + "Back" + shoe;
					Vector3 centerOfObject;
					Transform transform = ShowDisableModel (bShoe.groupName, "Back", name, true);

					centerOfObject = transform.GetComponent<Renderer> ().bounds.center;

					// Material names are scanned only until both flags are set. The flags are
					// stored on the part object and stay true for later placements.
					if (!bShoe.hasAccessory || !bShoe.hasMetal) {
						foreach (Material mat in transform.GetComponent<Renderer>().sharedMaterials)
						{
							if (mat.name.Contains("Metal"))
							{
								bShoe.hasMetal = true;
							}
							if (mat.name.Contains("Accessory"))
							{
								bShoe.hasAccessory = true;
							}
						}
					}

					// Pieces whose center equals the accessory center object's position are left
					// out of the average. ShowDisableModel returns that transform when the part's
					// group is not found.
					if (centerOfObject != accessoriesMenagerScript.center.transform.position) {
						center = center + centerOfObject;
						count++;
					}


				}

				// The anchor sits 0.15 units below the averaged center. If every piece was
				// skipped, count is 0.
				center = center / count;
				center.y = center.y - 0.15f;
				accessoriesMenagerScript.centarOfBackShoe.transform.position = center;

			}
			// Must be stored before the front shoe is re-laid, because that step reads middleLeft
			// and middleRight from the current back shoe.
			GlobalVariables.currentShoe.backShoe = bShoe;
			SetFrontShoeOnModel (GlobalVariables.currentShoe.frontShoe, true);
		}
	}
	

	/// <summary>
	/// Places a front shoe for regular shoes and sandals. It runs when the part changes or when
	/// fromShoe forces it. First come the side middle pieces that the back shoe allows, then the
	/// soles in the pointy or rounded form of this shoe, then the front pieces with their anchor.
	/// The shadow is refreshed when the pointy state changes.
	/// </summary>
	public void SetFrontShoeOnModel(FrontShoe fShoe, bool fromShoe)
	{
		RefreshThumbnails (fShoe, "frontShoes");
		if (fShoe != GlobalVariables.currentShoe.frontShoe || fromShoe) {
			if (GlobalVariables.currentShoe.frontShoe != null) {
				accessoriesMenagerScript.RemoveAccessoriesForFShoe (GlobalVariables.currentShoe.frontShoe, fShoe, false);
			}

			if (GlobalVariables.currentShoe.frontShoe != null) {
				ShowDisableModel (GlobalVariables.currentShoe.frontShoe.groupName, "Front", string.Empty, false);
				ShowDisableModel (GlobalVariables.currentShoe.frontShoe.groupName, "Middle", string.Empty, false);
			}
			// etap I
			if (GlobalVariables.currentShoe.backShoe != null && GlobalVariables.currentShoe.backShoe.middleLeft) {
				// Side pieces are named like "<objectName><height>SideLeft<middleName>". Both
				// "-Inside" and "-Out" meshes are shown, along with the front pieces from
				// listPartMiddle.
				string name = fShoe.objectName + GlobalVariables.currentShoe.heightOfHeels + "SideLeft" + fShoe.middleName;
				ShowDisableModel (fShoe.groupName, "Middle", name + "-Inside", true);
				ShowDisableModel (fShoe.groupName, "Middle", name + "-Out", true);

				foreach (string front in fShoe.listPartMiddle) {
					string nameMiddle = fShoe.objectName + GlobalVariables.currentShoe.heightOfHeels + "Front" + front;
					ShowDisableModel (fShoe.groupName, "Front", nameMiddle, true);
				}

			}

			if (GlobalVariables.currentShoe.backShoe != null && GlobalVariables.currentShoe.backShoe.middleRight) {
				string name = fShoe.objectName + GlobalVariables.currentShoe.heightOfHeels + "SideRight" + fShoe.middleName;
				ShowDisableModel (fShoe.groupName, "Middle", name + "-Inside", true);
				ShowDisableModel (fShoe.groupName, "Middle", name + "-Out", true);

				foreach (string front in fShoe.listPartMiddle) {
					string nameMiddle = fShoe.objectName + GlobalVariables.currentShoe.heightOfHeels + "Front" + front;
					ShowDisableModel (fShoe.groupName, "Front", nameMiddle, true);
				}

			}


			// etap II
			if (GlobalVariables.currentShoe.heightOfHeels == "HighHeels") {
				// On HighHeels the front sole carries the toe shape, so it is re-laid. On other
				// heights the back sole carries the toe shape, so that is re-laid instead. The
				// true argument forces the re-lay even when the sole has not changed.
				if (GlobalVariables.currentShoe.frontSole != null) {
					SetFrontSoleOnModel (GlobalVariables.currentShoe.frontSole, fShoe.pointy, true);
				}
			} else {
				SetBackSoleOnModel (GlobalVariables.currentShoe.backSole, fShoe.pointy, true);
			}
			// etap III
			if (fShoe != null) {
				// Same averaging as the back shoe, with names using "Front". The main center
				// object is then moved back to its default spot.
				Vector3 center = new Vector3 (0, 0, 0);
				int count = 0;
				foreach (string shoe in fShoe.listPart) {
					string name = fShoe.objectName + GlobalVariables.currentShoe.heightOfHeels + "Front" + shoe;
					Vector3 centerOfObject;
					Transform transform = ShowDisableModel (fShoe.groupName, "Front", name, true);

					centerOfObject = transform.GetComponent<Renderer> ().bounds.center;

					if (!fShoe.hasAccessory || !fShoe.hasMetal) {
						foreach (Material mat in transform.GetComponent<Renderer>().sharedMaterials)
						{
							if (mat != null) {
								if (mat.name.Contains ("Metal")) {
									fShoe.hasMetal = true;
								}
								if (mat.name.Contains ("Accessory")) {
									fShoe.hasAccessory = true;
								}
							}
						}
					}

					if (centerOfObject != accessoriesMenagerScript.center.transform.position) {
						center = center + centerOfObject;
						count++;
					}
				}

				center = center / count;
				center.y = center.y - 0.15f;
				accessoriesMenagerScript.centarOfFrontShoe.transform.position = center;
				accessoriesMenagerScript.center.transform.position = new Vector3 (-4000, 0.5f, -11.6f);

			}

			// Compared before currentShoe.frontShoe is overwritten. A first placement, where the
			// current part is null, always counts as a change.
			bool isNewPointy = false;
			if (GlobalVariables.currentShoe.frontShoe == null || (GlobalVariables.currentShoe.frontShoe.pointy != fShoe.pointy)) {
				isNewPointy = true;
			}

			GlobalVariables.currentShoe.frontShoe = fShoe;

			if (isNewPointy) {
				SetShadow ();
			}
		}
	}

	/// <summary>
	/// Boot version of front-shoe placement. Mesh names have no "Front" segment, there is no middle
	/// or sole re-lay, and there is no forced re-lay flag. The large flag sets the camera's center
	/// height: 1.3 for large boots, 0.9 otherwise.
	/// </summary>
	public void SetFrontShoeBootOnModel(FrontShoe fShoe)
	{
		RefreshThumbnails (fShoe, "frontShoes");
		if (fShoe != GlobalVariables.currentShoe.frontShoe) {
			if (GlobalVariables.currentShoe.frontShoe != null) {
				accessoriesMenagerScript.RemoveAccessoriesForFShoe (GlobalVariables.currentShoe.frontShoe, fShoe,true);
			}

			if (GlobalVariables.currentShoe.frontShoe != null) {
				ShowDisableModel (GlobalVariables.currentShoe.frontShoe.groupName, "Front", string.Empty, false);
			}
			if (fShoe != null) {

				Vector3 center = new Vector3 (0, 0, 0);
				int count = 0;
				foreach (string shoe in fShoe.listPart) {
					string name = fShoe.objectName + GlobalVariables.currentShoe.heightOfHeels + shoe;
					Vector3 centerOfObject;
					Transform transform = ShowDisableModel (fShoe.groupName, "Front", name, true);
					centerOfObject = transform.GetComponent<Renderer> ().bounds.center;

					if (!fShoe.hasAccessory || !fShoe.hasMetal) {
						foreach (Material mat in transform.GetComponent<Renderer>().sharedMaterials)
						{
							if (mat != null) {
								if (mat.name.Contains ("Metal")) {
									fShoe.hasMetal = true;
								}
								if (mat.name.Contains ("Accessory")) {
									fShoe.hasAccessory = true;
								}
							}
						}
					}

					if (centerOfObject != accessoriesMenagerScript.center.transform.position) {
						center = center + centerOfObject;
						count++;
					}
				}

				center = center / count;
				center.y = center.y - 0.15f;
				Debug.Log ("HEIGHT OF SHOE " + fShoe.large);
				// The FOV changes only when the largeness differs from the previous boot. A large
				// boot gets zoomOUTBoot and a small one gets 40. The first boot placed, with no
				// previous shoe, keeps the current FOV.
				if (fShoe.large) {
					accessoriesMenagerScript.center.transform.position = new Vector3 (-4000, 1.3f, -11.6f);
					if (GlobalVariables.currentShoe.frontShoe != null) {
						if (fShoe.large != GlobalVariables.currentShoe.frontShoe.large) {
							accessoriesMenagerScript.FOV = accessoriesMenagerScript.zoomOUTBoot;
							Debug.Log ("50");
						} 
					}
				} else {
					if (GlobalVariables.currentShoe.frontShoe != null) {
						if (fShoe.large != GlobalVariables.currentShoe.frontShoe.large) {
							Debug.Log ("28");
							accessoriesMenagerScript.FOV = 40;
						} 
					}
					accessoriesMenagerScript.center.transform.position = new Vector3 (-4000, 0.9f, -11.6f);
				}
				accessoriesMenagerScript.centarOfFrontShoe.transform.position = center;

			}
			bool isNewPointy = false;
			if (GlobalVariables.currentShoe.frontShoe == null || (GlobalVariables.currentShoe.frontShoe.pointy != fShoe.pointy)) {
				isNewPointy = true;
			}

			GlobalVariables.currentShoe.frontShoe = fShoe;

			if (isNewPointy) {
				SetShadow ();
			}
		}
	}

	/// <summary>
	/// Places a back sole. The model is first lifted by the offset that fits the current front
	/// sole. A non-platform front sole gets the NotPlatform height, and a platform sole or no front
	/// sole gets the plain height. The meshes are rebuilt when the part changes or when a front
	/// shoe forces it, so the pointy variant can follow the toe shape.
	/// </summary>
	public void SetBackSoleOnModel(BackSole bSole, bool isPointy, bool fromFrontShoe)
	{
		RefreshThumbnails (bSole, "backSoles");
		if (GlobalVariables.currentShoe.frontSole != null && !GlobalVariables.currentShoe.frontSole.isPlatform) {
			TranslateModelByY (GlobalVariables.currentShoe.heightOfHeels + "NotPlatform");
		} else {
			TranslateModelByY (GlobalVariables.currentShoe.heightOfHeels);
		}

		if (bSole != GlobalVariables.currentShoe.backSole || fromFrontShoe) {
			if (GlobalVariables.currentShoe.backSole != null) {
				accessoriesMenagerScript.RemoveAccessoriesForBSole (GlobalVariables.currentShoe.backSole, bSole, GlobalVariables.currentShoe.frontSole);
			}

			// With a non-platform front sole, the back-sole pieces live in the front sole's Front
			// group and are named from the front sole's objectName. This path computes no anchor.
			// The old group is hidden only if a back sole was already set.
			if (GlobalVariables.currentShoe.frontSole != null && !GlobalVariables.currentShoe.frontSole.isPlatform) {
				if (GlobalVariables.currentShoe.backSole != null) {
					ShowDisableModel (GlobalVariables.currentShoe.frontSole.groupName, "Front", string.Empty, false);
				}

				if (bSole != null) {
					foreach (string shoe in bSole.listPart) {
						string name = string.Empty;
						if (GlobalVariables.currentShoe.heightOfHeels == "HighHeels") {
							name = GlobalVariables.currentShoe.frontSole.objectName + GlobalVariables.currentShoe.heightOfHeels + "Front" + shoe;
							ShowDisableModel (GlobalVariables.currentShoe.frontSole.groupName, "Front", name, true);
						} else {
							// The pointy variant is used only off HighHeels. For example,
							// objectName "Base", height "KittenHeels" and piece "A" give
							// "BaseKittenHeelsFrontPointyA" when isPointy is true.
							name = GlobalVariables.currentShoe.frontSole.objectName + GlobalVariables.currentShoe.heightOfHeels + "Front" + shoe;
							if (isPointy) {
								name = GlobalVariables.currentShoe.frontSole.objectName +  GlobalVariables.currentShoe.heightOfHeels + "FrontPointy" + shoe;
							}
							ShowDisableModel (GlobalVariables.currentShoe.frontSole.groupName, "Front", name, true);
						}
					}

					GlobalVariables.currentShoe.backSole = bSole;

				}
			} else {
				// With a platform front sole or no front sole, the back sole uses its own Back
				// group, and its center sets centarOfBackSole.
				if (GlobalVariables.currentShoe.backSole != null) {
					ShowDisableModel (GlobalVariables.currentShoe.backSole.groupName, "Back", string.Empty, false);
				}

				if (bSole != null) {

					Vector3 center = new Vector3 (0, 0, 0);
					int count = 0;
					foreach (string shoe in bSole.listPart) {
						string name = string.Empty;
						// Only HighHeels names include "Back". Other heights join objectName and
						// height directly, with "Pointy" inserted for pointy toes.
						if (GlobalVariables.currentShoe.heightOfHeels == "HighHeels") {
							name = bSole.objectName + GlobalVariables.currentShoe.heightOfHeels + "Back" + shoe;
						} else {
							name = bSole.objectName + GlobalVariables.currentShoe.heightOfHeels + shoe;
							if (isPointy) {
								name = bSole.objectName + GlobalVariables.currentShoe.heightOfHeels + "Pointy" + shoe;
							}
						}

						Vector3 centerOfObject;
						Transform transform = ShowDisableModel (bSole.groupName, "Back", name, true);
						centerOfObject = transform.GetComponent<Renderer> ().bounds.center;

						if (!bSole.hasAccessory || !bSole.hasMetal) {
							foreach (Material mat in transform.GetComponent<Renderer>().sharedMaterials)
							{
								if (mat.name.Contains("Metal"))
								{
									bSole.hasMetal = true;
								}
								if (mat.name.Contains("Accessory"))
								{
									bSole.hasAccessory = true;
								}
							}
						}

						if (centerOfObject != accessoriesMenagerScript.center.transform.position) {
							center = center + centerOfObject;
							count++;
						}
					}
					center = center / count;
					center.y = center.y - 0.15f;
					accessoriesMenagerScript.centarOfBackSole.transform.position = center;
				}

			}

			// Also stores the part on the platform path, where the inner assignment above does not
			// run.
			GlobalVariables.currentShoe.backSole = bSole;
		}
	}

	/// <summary>
	/// Places a front sole. It runs when the part changes or when isFromShoes forces it. It hides
	/// the old front meshes, and below HighHeels also the back sole's Back group. Each piece is
	/// shown in a group chosen by height and platform, and the anchor is set from the average
	/// center. Finally, the height offset and back sole are matched to whether this sole is a
	/// platform.
	/// </summary>
	public void SetFrontSoleOnModel(FrontSole fSole,bool isPointy, bool isFromShoes)
	{
		RefreshThumbnails (fSole, "frontSoles");
		if (fSole != GlobalVariables.currentShoe.frontSole || isFromShoes) {

			if (GlobalVariables.currentShoe.frontSole != null) {
				accessoriesMenagerScript.RemoveAccessoriesForFSole (GlobalVariables.currentShoe.frontSole, fSole, GlobalVariables.currentShoe.backSole);
			}

			// Below HighHeels, this block reads currentShoe.backSole.groupName without a null
			// check, so a back sole must already be set whenever a front sole is replaced there.
			if (GlobalVariables.currentShoe.frontSole != null) {

				if (GlobalVariables.currentShoe.heightOfHeels == "HighHeels") {
					ShowDisableModel (GlobalVariables.currentShoe.frontSole.groupName, "Front", string.Empty, false);
				}else{
					ShowDisableModel(GlobalVariables.currentShoe.frontSole.groupName, "Front", string.Empty, false);
					ShowDisableModel(GlobalVariables.currentShoe.backSole.groupName, "Back", string.Empty, false);
				}
			}
			if (fSole != null) {
				// A non-platform front sole takes its piece list from the current back sole. The
				// list reference is shared, so both parts iterate the same pieces.
				if (!fSole.isPlatform && GlobalVariables.currentShoe.backSole != null) {
					fSole.listPart = GlobalVariables.currentShoe.backSole.listPart;
				}

				Vector3 center = new Vector3 (0, 0, 0);
				int count = 0;
				foreach (string shoe in fSole.listPart) {
					string name = string.Empty;
					// HighHeels always uses the Front group with the "Front" or "FrontPointy"
					// segment.
					if (GlobalVariables.currentShoe.heightOfHeels == "HighHeels") {
						name = fSole.objectName + GlobalVariables.currentShoe.heightOfHeels + "Front" + shoe;
						if (isPointy) {
							name = fSole.objectName + GlobalVariables.currentShoe.heightOfHeels + "FrontPointy" + shoe;
						}
						Vector3 centerOfObject;
						Transform transform = ShowDisableModel (fSole.groupName, "Front", name, true);
						centerOfObject = transform.GetComponent<Renderer> ().bounds.center;

						if (!fSole.hasAccessory || !fSole.hasMetal) {
							foreach (Material mat in transform.GetComponent<Renderer>().sharedMaterials)
							{
								if (mat.name.Contains("Metal"))
								{
									fSole.hasMetal = true;
								}
								if (mat.name.Contains("Accessory"))
								{
									fSole.hasAccessory = true;
								}
							}
						}

						if (centerOfObject != accessoriesMenagerScript.center.transform.position) {
							center = center + centerOfObject;
							count++;
						}

					} else if(fSole.isPlatform){
						// Below HighHeels, platform pieces sit in the Back group with no "Front"
						// segment. For example, objectName "Base", height "MediumHeels" and piece
						// "A" with a pointy toe give "BaseMediumHeelsPointyA".
						name = fSole.objectName +  GlobalVariables.currentShoe.heightOfHeels + shoe;
						if (isPointy) {
							name = fSole.objectName + GlobalVariables.currentShoe.heightOfHeels + "Pointy" + shoe;
						}

						Vector3 centerOfObject;
						Transform transform = ShowDisableModel (fSole.groupName, "Back", name, true);
						centerOfObject = transform.GetComponent<Renderer> ().bounds.center;

						if (!fSole.hasAccessory || !fSole.hasMetal) {
							foreach (Material mat in transform.GetComponent<Renderer>().sharedMaterials)
							{
								if (mat.name.Contains("Metal"))
								{
									fSole.hasMetal = true;
								}
								if (mat.name.Contains("Accessory"))
								{
									fSole.hasAccessory = true;
								}
							}
						}

						if (centerOfObject != accessoriesMenagerScript.center.transform.position) {
							center = center + centerOfObject;
							count++;
						}

					}else{
						// Below HighHeels, non-platform pieces sit in the Front group, named the
						// same way as on HighHeels.
						name = fSole.objectName + GlobalVariables.currentShoe.heightOfHeels + "Front" + shoe;
						if (isPointy) {
							name = fSole.objectName + GlobalVariables.currentShoe.heightOfHeels + "FrontPointy" + shoe;
						}

						Vector3 centerOfObject;
						Transform transform = ShowDisableModel (fSole.groupName, "Front", name, true);
						centerOfObject = transform.GetComponent<Renderer> ().bounds.center;

						if (!fSole.hasAccessory || !fSole.hasMetal) {
							foreach (Material mat in transform.GetComponent<Renderer>().sharedMaterials)
							{
								if (mat.name.Contains("Metal"))
								{
									fSole.hasMetal = true;
								}
								if (mat.name.Contains("Accessory"))
								{
									fSole.hasAccessory = true;
								}
							}
						}

						if (centerOfObject != accessoriesMenagerScript.center.transform.position) {
							center = center + centerOfObject;
							count++;
						}
					}
				}
					
				center = center / count;
				center.y = center.y - 0.15f;
				// The anchor moves only when at least one piece counted. This guards against the
				// zero count that an empty piece list or all-skipped pieces would give.
				if (count != 0) {
					accessoriesMenagerScript.centarOfFrontSole.transform.position = center;	
				}

				GlobalVariables.currentShoe.frontSole = fSole;
			}
		}
		// Runs even when the sole did not change. A non-platform sole already shows the back-sole
		// pieces in its own group, so it hides the back sole's Back group and uses the NotPlatform
		// lift. A platform sole uses the plain lift and re-lays the back sole with the front
		// shoe's pointy flag.
		if (!fSole.isPlatform && GlobalVariables.currentShoe.backSole != null) {
			TranslateModelByY (GlobalVariables.currentShoe.heightOfHeels + "NotPlatform");
			ShowDisableModel (GlobalVariables.currentShoe.backSole.groupName, "Back", string.Empty, false);
		} else {
			TranslateModelByY (GlobalVariables.currentShoe.heightOfHeels);
			if (GlobalVariables.currentShoe.backSole != null && GlobalVariables.currentShoe.frontShoe != null) {
				SetBackSoleOnModel (GlobalVariables.currentShoe.backSole,GlobalVariables.currentShoe.frontShoe.pointy, true);
			}
		}		
	}

	/// <summary>
	/// Looks up Shoes/&lt;height&gt;/&lt;groupName&gt;&lt;height&gt;Group/&lt;position&gt; under
	/// RotationHolder. For example, group "Strap" on HighHeels with position "Back" resolves to
	/// Shoes/HighHeels/StrapHighHeelsGroup/Back. With show false, every child mesh in that position
	/// is hidden and its references are dropped, and objectName is ignored. With show true, only
	/// the named child is enabled and animated.
	/// </summary>
	public Transform ShowDisableModel(string groupName, string position, string objectName, bool show)
	{

		GameObject parent = GameObject.Find ("ShoeStandScene").transform.FindChild("RotationHolder").gameObject;

		groupName = groupName + GlobalVariables.currentShoe.heightOfHeels + "Group";
		Transform group = parent.transform.FindChild ("Shoes").FindChild(GlobalVariables.currentShoe.heightOfHeels).FindChild(groupName).FindChild (position);
		Transform center = accessoriesMenagerScript.center.transform;
		// Only a missing final position node is handled here: the accessory center transform is
		// returned, which the callers' position check then leaves out of their averages.
		if (group != null) {
			if (!show) {
				// Colliders are turned off together with renderers, so hidden pieces cannot be
				// picked.
				foreach (Transform item in group.transform) {
					item.GetComponent<MeshCollider> ().enabled = false;
					item.GetComponent<MeshRenderer> ().enabled = show;
					GlobalVariables.currentShoe.DeleteRefToRightLeft ();
					GlobalVariables.currentShoe.RemoveModelRef (item.gameObject);
				}
			} else { 
				// Requires a child with exactly this name. A missing one ends in a
				// NullReferenceException on the .gameObject access.
				GameObject partOfModel = group.FindChild (objectName).gameObject;

				partOfModel.GetComponent<MeshCollider> ().enabled = true;
				partOfModel.GetComponent<MeshRenderer> ().enabled = show;
				partOfModel.GetComponent<Animation> ().Play ("ShoesPartShow");

				GlobalVariables.currentShoe.SetModelRef (partOfModel);
				center = partOfModel.transform;
			}
		}
		// Returns the shown piece so callers can read its renderer bounds. For a hide, or a
		// missing group, it returns the accessory center transform.
		return center;
	}
}
