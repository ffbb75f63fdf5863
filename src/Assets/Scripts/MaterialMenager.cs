/*
 * Drives the shoe customizer's material and color editing. Eight shared materials, one per shoe
 * part (Accessory, Heel, Inside, InSole, Metal, Outline, Outside, Sole), are swapped onto model
 * renderers and edited, and their settings are saved into global lists in GlobalVariables and
 * persisted through Parser. Start seeds default colors and combinations under reserved negative
 * ids, while user-created colors, combinations and materials get ids counted up from the current
 * maximum. Picking a part through SetProcedularMaterial arms a LateUpdate animation that turns the
 * rotation holder toward that part and then briefly brightens its material, and it also rebuilds
 * the material and color scroll lists. Most UI objects are looked up by scene names on every call,
 * so renaming them in the scene breaks these methods.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

/// <summary>
/// Holds the eight shared per-part materials that every swapped renderer points to, so editing one
/// of them recolors every mesh mapped to that part at once.
/// </summary>
public class MaterialMenager : MonoBehaviour
{

	public GameObject rootOfShoe;
	public GameObject rootOfDecorations;
	public AccessoriesMenager accessoriesMenagerScript;
	public SubstanceCardsManager substanceCardMenagerScript;

	/// <summary>
	/// Set to true in Start; nothing else in this class reads or writes it.
	/// </summary>
	public bool refresh;

	/// <summary>
	/// One shared material per part name, handed out by ReturnMaterialWin and pushed to the shoe by
	/// UpdateMaterialsWinAndroid.
	/// </summary>
	public Material accessoryWinMat;
	public Material heelWinMat;
	public Material insideWinMat;
	public Material inSoleWinMat;
	public Material metalWinMat;
	public Material outlineWinMat;
	public Material outsideWinMat;
	public Material soleWinMat;

	/// <summary>
	/// Chooses the branch in ResetMaterials; Start and SetProcedularMaterial both set it to true.
	/// </summary>
	public bool firstBake = false;

	/// <summary>
	/// Transform that LateUpdate rotates about its local Y axis to bring the selected part into
	/// view.
	/// </summary>
	public GameObject rotationHolder;

	/// <summary>
	/// The turn-and-highlight animation only advances while this group's alpha is exactly 1, so it
	/// waits while the panel is fading.
	/// </summary>
	public CanvasGroup scrollHolder;

	/// <summary>
	/// Material that gets the "_brighten_up" pulse once the turn finishes; set in
	/// SetProcedularMaterial.
	/// </summary>
	private Material materialForAnimationWin;

	/// <summary>
	/// True when no animation is running; SetProcedularMaterial ignores new selections until it is
	/// true again.
	/// </summary>
	private bool materialAnimated = false;

	/// <summary>
	/// Length of the brighten phase, counted in frames (timer goes up by one each LateUpdate), not
	/// in seconds.
	/// </summary>
	private float durationFadeIn;
	private float timer;
	/// <summary>
	/// Degrees still left to turn; its sign gives the direction, and LateUpdate drives it toward
	/// zero.
	/// </summary>
	private float angle;

	public bool bumpedSpecular = false;

	/// <summary>
	/// Default part colors, stored under the reserved ids -1 to -8 in Start, in the same order as
	/// the fields below.
	/// </summary>
	public Color resetAccessoryColor;
	public Color resetHeelClor;
	public Color resetInsideColor;
	public Color resetInSoleColor;
	public Color resetMetalColor;
	public Color resetOutlineColor;
	public Color resetOutsideColor;
	public Color resetSoleColor;

	/// <summary>
	/// Name of the material category now open in the substance scroll; RefreshMaterialScrollHolder
	/// reopens the category only when this changes, and an empty value forces the next call to
	/// reopen.
	/// </summary>
	public string groupName;

	public bool avtivatedScrollHolder = false;

	public List<int> materialsWithOneColor;
	private bool oneColorPrev;

	/// <summary>
	/// Must run only once while the global collections keep their contents: Dictionary.Add throws
	/// ArgumentException on a key that is already there, so a second instance or a reload without
	/// clearing would fail here.
	/// </summary>
	void Start ()
	{
		firstBake = true;
		bumpedSpecular = false;
		timer = 0;
		// Starts in the idle state so LateUpdate does nothing until a part is picked.
		materialAnimated = true;
		durationFadeIn= 5;

		GameObject SceneCamera = GameObject.Find ("ShoeStandScene").transform.FindChild ("HolderCamera").FindChild ("SceneCamera").gameObject;
		accessoriesMenagerScript = SceneCamera.GetComponent<AccessoriesMenager> ();
		substanceCardMenagerScript = GameObject.Find ("SCROLLSUBSTANCE").transform.FindChild ("ScrollHolder").GetComponent<SubstanceCardsManager> ();

		refresh = true;

		// Each component is a 0-255 channel value divided by 255f to give Unity's 0-1 range; the
		// constructors that take three arguments leave alpha at 1.
		resetAccessoryColor = new Color (2f / 255f, 154f / 255f, 216f / 255f, 1);
		resetHeelClor = new Color (0f, 113f / 255f, 150f / 255f, 1f);
		resetInsideColor = new Color (0f, 113f / 255f, 150f / 255f, 1f);
		resetInSoleColor = new Color (80f / 255f, 152f / 255f, 202f / 255f);
		resetMetalColor = new Color (169 / 255f, 169f / 255f, 169f / 255f);
		resetOutlineColor = new Color (2f / 255f, 154f / 255f, 216f / 255f, 1);
		resetOutsideColor = new Color (96f / 255f, 236f / 255f, 1);
		resetSoleColor = new Color (0f, 133f / 255f, 233f / 255f, 1f);

        // Reserved ids -1 to -8 pair each default color with a part: -1 Accessory, -2 Heel, -3
        // Inside, -4 InSole, -5 Metal, -6 Outline, -7 Outside, -8 Sole, matching the ids
        // ResetMaterials assigns.
        GlobalVariables.listOfColors.Add (new MaterialColor (-1, resetAccessoryColor));
        GlobalVariables.listOfColors.Add (new MaterialColor (-2, resetHeelClor));
        GlobalVariables.listOfColors.Add (new MaterialColor (-3, resetInsideColor));
        GlobalVariables.listOfColors.Add (new MaterialColor (-4, resetInSoleColor));
        GlobalVariables.listOfColors.Add (new MaterialColor (-5, resetMetalColor));
        GlobalVariables.listOfColors.Add (new MaterialColor (-6, resetOutlineColor));
        GlobalVariables.listOfColors.Add (new MaterialColor (-7, resetOutsideColor));
        GlobalVariables.listOfColors.Add (new MaterialColor (-8, resetSoleColor));

        GlobalVariables.dicOfColors.Add(-1, new MaterialColor(-1, resetAccessoryColor));
        GlobalVariables.dicOfColors.Add(-2, new MaterialColor(-2, resetHeelClor));
        GlobalVariables.dicOfColors.Add(-3, new MaterialColor(-3, resetInsideColor));
        GlobalVariables.dicOfColors.Add(-4, new MaterialColor(-4, resetInSoleColor));
        GlobalVariables.dicOfColors.Add(-5, new MaterialColor(-5, resetMetalColor));
        GlobalVariables.dicOfColors.Add(-6, new MaterialColor(-6, resetOutlineColor));
        GlobalVariables.dicOfColors.Add(-7, new MaterialColor(-7, resetOutsideColor));
        GlobalVariables.dicOfColors.Add(-8, new MaterialColor(-8, resetSoleColor));

		// Each default combination pairs a reserved color with itself, so it counts as one-color;
		// -9 pairs the Inside and Sole defaults as a two-color combination.
		// RefreshColorScrollHolder hides all of these because their ids are negative.
		GlobalVariables.dicOfColorCombinations.Add (-1, new MaterialColorCombination(-1,new List<int>(){-1,-1}));
		GlobalVariables.dicOfColorCombinations.Add (-2, new MaterialColorCombination(-2,new List<int>(){-2,-2}));
		GlobalVariables.dicOfColorCombinations.Add (-3, new MaterialColorCombination(-3,new List<int>(){-3,-3}));
		GlobalVariables.dicOfColorCombinations.Add (-4, new MaterialColorCombination(-4,new List<int>(){-4,-4}));
		GlobalVariables.dicOfColorCombinations.Add (-5, new MaterialColorCombination(-5,new List<int>(){-5,-5}));
		GlobalVariables.dicOfColorCombinations.Add (-6, new MaterialColorCombination(-6,new List<int>(){-6,-6}));
		GlobalVariables.dicOfColorCombinations.Add (-7, new MaterialColorCombination(-7,new List<int>(){-7,-7}));
		GlobalVariables.dicOfColorCombinations.Add (-8, new MaterialColorCombination(-8,new List<int>(){-8,-8}));
		GlobalVariables.dicOfColorCombinations.Add (-9, new MaterialColorCombination(-9,new List<int>(){-3,-8}));

        // The list mirrors the dictionary with separate objects of equal content, because the id
        // generators scan the list and lookups such as ReplaceColor use the dictionary.
        GlobalVariables.listOfColorCombinations.Add (new MaterialColorCombination(-1,new List<int>(){-1,-1}));
        GlobalVariables.listOfColorCombinations.Add (new MaterialColorCombination(-2,new List<int>(){-2,-2}));
        GlobalVariables.listOfColorCombinations.Add(new MaterialColorCombination(-3, new List<int>() { -3, -3 }));
        GlobalVariables.listOfColorCombinations.Add(new MaterialColorCombination(-4, new List<int>() { -4, -4 }));
        GlobalVariables.listOfColorCombinations.Add(new MaterialColorCombination(-5, new List<int>() { -5, -5 }));
        GlobalVariables.listOfColorCombinations.Add(new MaterialColorCombination(-6, new List<int>() { -6, -6 }));
        GlobalVariables.listOfColorCombinations.Add(new MaterialColorCombination(-7, new List<int>() { -7, -7 }));
        GlobalVariables.listOfColorCombinations.Add(new MaterialColorCombination(-8, new List<int>() { -8, -8 }));
        GlobalVariables.listOfColorCombinations.Add(new MaterialColorCombination(-9, new List<int>() { -3, -8 }));
		SubstanceCardsManager substanceManagerScrollScript = GameObject.Find ("SCROLLSUBSTANCE").transform.FindChild ("ScrollHolder").GetComponent<SubstanceCardsManager> ();
	}

	/// <summary>
	/// Runs the two-phase animation armed by SetProcedularMaterial: first a turn at 300 degrees per
	/// second until the remaining angle is within 4 degrees, then a brighten pulse. For example,
	/// angle 100 at 60 fps turns 5 degrees a frame and reaches 0 after 20 frames.
	/// </summary>
	void LateUpdate ()
	{
		if (!materialAnimated && scrollHolder.alpha == 1)
		{
			float deltaAngle = Time.deltaTime * 300;
			if (angle > 4f || angle < -4f)
			{

				// Each branch clamps to zero when a step overshoots, so the next frame falls into
				// the highlight phase instead of swinging back.
				if (angle > 0)
				{
					rotationHolder.transform.Rotate (new Vector3 (0f, 1, 0f), deltaAngle, Space.Self);
					angle -= deltaAngle;


					if (angle < 0)
					{
						angle = 0f;
					}
				} else
				{
					rotationHolder.transform.Rotate (new Vector3 (0f, 1, 0f), -deltaAngle, Space.Self);
					angle += deltaAngle;

					if (angle > 0)
					{      
						angle = 0f;
					}
				}
			} else
			{
				// The pulse is set on the first highlight frame and cleared once timer passes
				// durationFadeIn; with 5 it stays on for 6 frames (timer 0 through 5) and is
				// cleared on the seventh.
				if (timer == 0)
				{
					materialForAnimationWin.SetFloat ("_brighten_up", 10f);
				}

				if (timer > durationFadeIn)
				{
					timer = 0;
					materialForAnimationWin.SetFloat ("_brighten_up", 0f);
					// Returns to idle. The increment below leaves timer at 1, but
					// SetProcedularMaterial sets it back to 0 before the next run.
					materialAnimated = true;
				}
				timer++;
			}
		
		}
	}

	/// <summary>
	/// Depth-first walk of every descendant of parent. It swaps materials on each child that has a
	/// MeshRenderer, except children named "Selected", but still recurses into those children.
	/// </summary>
	public void SetMaterialRecToDecorations (GameObject parent)
	{
		if (parent != null)
		{
			foreach(Transform child in parent.transform)
			{

				GameObject childGameObject = child.gameObject;  

				MeshRenderer meshRenderer = childGameObject.GetComponent<MeshRenderer> ();

				if (meshRenderer != null && child.name != "Selected")
				{
					SetMaterialAllPlatforms (childGameObject);
				}   
                
                SetMaterialRecToDecorations (childGameObject);
              
			}

		}
	}
    
	/// <summary>
	/// Replaces each renderer slot whose material name is a known part name, in either the short
	/// form or the "Shoe...Material" form, with the matching shared part material, and keeps any
	/// other slot as it is. It assigns through sharedMaterials, so no per-renderer material copies
	/// are made, and later edits to a part material show on every mapped mesh.
	/// </summary>
	public void SetMaterialAllPlatforms (GameObject model)
	{
		Debug.Log (model.name);
		if (model.GetComponent<Renderer>() != null)
		{
			List<Material> newMatList = new List<Material> ();

			Material[] mats = new Material[model.GetComponent<Renderer>().sharedMaterials.Length];
			foreach (Material mat in mats)
			{
				if (mat != null)
				{
					newMatList.Add (mat);
				}
			}

			for (int i = 0; i < model.GetComponent<Renderer>().sharedMaterials.Length; i++)
			{ 
                switch (model.GetComponent<Renderer>().sharedMaterials[i].name)
				{
					case "Inside": 
						newMatList.Add (insideWinMat);
						break;
					case "Heel": 
						newMatList.Add (heelWinMat);
						break;
					case "Accessory": 
						newMatList.Add (accessoryWinMat);
						break;
					case "InSole": 
						newMatList.Add (inSoleWinMat);
						break;
					case "Metal": 
						newMatList.Add (metalWinMat);
						break;
					case "Outside": 
						newMatList.Add (outsideWinMat);
						break;
					case "Sole": 
						newMatList.Add (soleWinMat);
						break;
					case "Outline":
						newMatList.Add (outlineWinMat);
						break;
                    case "ShoeInsideMaterial":
                        newMatList.Add(insideWinMat);
                        break;
                    case "ShoeHeelMaterial":
                        newMatList.Add(heelWinMat);
                        break;
                    case "ShoeAccessoryMaterial":
                        newMatList.Add(accessoryWinMat);
                        break;
                    case "ShoeInSoleMaterial":
                        newMatList.Add(inSoleWinMat);
                        break;
                    case "ShoeMetalPartsMaterial":
                        newMatList.Add(metalWinMat);
                        break;
                    case "ShoeOutsideMaterial":
                        newMatList.Add(outsideWinMat);
                        break;
                    case "ShoeSoleMaterial":
                        newMatList.Add(soleWinMat);
                        break;
                    case "ShoeOutlineMaterial":
                        newMatList.Add(outlineWinMat);
                        break;

					default:
						newMatList.Add (model.GetComponent<Renderer>().sharedMaterials[i]);
						break;

				}

			}

			if (newMatList.Count != 0)
			{
				// The list is copied into an array because sharedMaterials takes an array.
				var newMatListArray = new Material[newMatList.Count];
				int index = 0;
				foreach (Material newMaterial in newMatList)
				{
					newMatListArray [index] = newMaterial;
					index++;
				}
				model.GetComponent<Renderer>().sharedMaterials = newMatListArray;
			}
		}
	}

	/// <summary>
	/// Stores the current edit of the part named by the "TypeOfShoe" label as a new catalog
	/// material priced from the "MatPrice" text. If the text is empty or not an integer, nothing is
	/// saved and an error is logged. The label must hold one of the eight part names, because
	/// ReturnMaterialWin returns null for any other name.
	/// </summary>
	public void SaveChangedMaterial ()
	{
		int costOfMat;
		string shoePriceText = GameObject.Find ("MatPrice").transform.FindChild ("Text").GetComponent<Text> ().text;
        string shoePriceTextcolor = GameObject.Find("ColPrice").transform.FindChild("Text").GetComponent<Text>().text;

		if (shoePriceText != string.Empty && int.TryParse (shoePriceText, out costOfMat))
        {
			SubstanceMaterial newMaterial = new SubstanceMaterial ();
			// New ids are one past the highest existing id, so an empty list gives 0.
			int maxId = GetMaxIdForMat ();
			String materialType = GameObject.Find ("TypeOfShoe").GetComponent<Text> ().text;
			String groupName = GameObject.Find ("GroupName").GetComponent<Text> ().text;

			Material tmpMat = ReturnMaterialWin (materialType);


			String shaderName = tmpMat.shader.name;
			Color diffuseTex1 = Color.white;
			Color diffuseTex2 = Color.white;
			// The specular color is registered as a catalog color, either reusing the id of an
			// exact match or taking a new id. The colors file is written only when that id is new.
			if (tmpMat.HasProperty ("_SpecColor"))
			{
				Color specularColor = tmpMat.GetColor ("_SpecColor");
				int maxIdColor = GetMaxIdForColor (specularColor);
				MaterialColor tmpMatColor = new MaterialColor ();
				tmpMatColor.color = specularColor;
				tmpMatColor.id = maxIdColor;
				bool alreadyExists = false;
				foreach (MaterialColor tmpColor in GlobalVariables.listOfColors)
				{
					if (tmpColor.id == tmpMatColor.id)
					{
						alreadyExists = true;
					}
				}
				if (!alreadyExists)
				{
					GlobalVariables.listOfColors.Add (tmpMatColor);
					Parser.SaveColorsXML ("SavedColors");
				}
			}

			// A value of -1 marks materials whose shader has no "_Shininess" property.
			float shininess = -1;
			bool shininessCheck = true;
			if (tmpMat.HasProperty ("_Shininess"))
			{
				shininess = tmpMat.GetFloat ("_Shininess");
			} else
			{
				shininessCheck = false;
			}

			int tileValX = tmpMat.GetInt ("DiffuseTilesX");
			int tileValY = tmpMat.GetInt ("DiffuseTilesY");
			newMaterial.id = maxId;
			newMaterial.price = costOfMat;
			newMaterial.materialName = materialType;
			newMaterial.groupName = groupName;
           
			if (shininessCheck)
			{
				newMaterial.shininess = shininess;
			} else
			{
				newMaterial.shininess = -1;
			}
			// Tiling is taken from the main texture scale of the part material.
			newMaterial.diffuseTextureTileX = tmpMat.mainTextureScale.x;
			newMaterial.diffuseTextureTileY = tmpMat.mainTextureScale.y;
			// The new material keeps the color combination now on the selected part, so saving
			// changes the material but not its colors.
			newMaterial.idOfCombination = GlobalVariables.currentShoe.ReturnMaterial (GlobalVariables.currentShoe.currentMaterialName).idOfCombination;
			GlobalVariables.listOfAllMaterials.Add (newMaterial);
			Parser.SaveMaterialXML ("SavedMaterials");
			// Clearing the open group name lets the RefreshMaterialScrollHolder call below see a
			// change and reopen the saved material's category, so the new card appears.
			this.groupName = String.Empty;
			UpdateMaterilasForPreview (newMaterial.idOfCombination);
			RefreshMaterialScrollHolder (newMaterial.groupName);
			Debug.Log ("SAVED MATERIAL AND COLOR ID = " + newMaterial.id);
        }
        else
        {
            Debug.Log ("SAVEING ERROR");
        }
	}

	/// <summary>
	/// Saves the two colors now on the part material of the shoe type chosen in the main menu as a
	/// priced color combination. Each color reuses the id of an exact match or gets a new one, and
	/// the combination reuses the id of an identical ordered pair or gets one past the maximum. An
	/// empty or non-integer "ColPrice" text only logs an error.
	/// </summary>
	public void SaveColorCombination ()
	{
		string shoePriceText = GameObject.Find ("ColPrice").transform.FindChild ("Text").GetComponent<Text> ().text;

		int costOfCombination;
		if (shoePriceText != string.Empty && int.TryParse (shoePriceText, out costOfCombination))
		{ 
            Debug.Log("AAAA");
			Material tmpMat;
			MenuManager menuManagerScript = GameObject.Find ("UiCanvasMainMenu").GetComponent<MenuManager> ();
			tmpMat = ReturnMaterialWin (menuManagerScript.typeOfShoe.ToString ());
			Color color1 = tmpMat.GetColor ("_Color1");
			Color color2 = tmpMat.GetColor ("_Color2");

			int max1 = GetMaxIdForColor (color1);
			MaterialColor color1Tmp = new MaterialColor (color1);
			color1Tmp.id = max1;
			bool alreadyExists = false;
			foreach (MaterialColor tmpColor in GlobalVariables.listOfColors)
			{
				// The id >= 0 test means the reserved default entries never count as existing
				// here.
				if (tmpColor.id >= 0 && tmpColor.id == color1Tmp.id)
				{
					alreadyExists = true;
				}
			}

			if (!alreadyExists)
			{
				GlobalVariables.listOfColors.Add (color1Tmp);
			}


			List<int> colorsCombIds = new List<int> ();

			// When both colors are equal, the combination stores the same id twice. That marks it
			// as one-color, which is how RefreshColorScrollHolder sorts combinations into the
			// one-color and two-color lists.
			if (color1 != color2)
			{
				int max2 = GetMaxIdForColor (color2);
				MaterialColor color2Tmp = new MaterialColor (color2);

				color2Tmp.id = max2;
				alreadyExists = false;
				foreach (MaterialColor tmpColor in GlobalVariables.listOfColors)
				{
					if (tmpColor.id >= 0 && tmpColor.id == color2Tmp.id)
					{
						alreadyExists = true;
					}
				}
				if (!alreadyExists)
				{
					GlobalVariables.listOfColors.Add (color2Tmp);
				}
				colorsCombIds.Add (max1);
				colorsCombIds.Add (max2);
			} else
			{
				colorsCombIds.Add (max1);
				colorsCombIds.Add (max1);

			}

			MaterialColorCombination matColorComb = new MaterialColorCombination (colorsCombIds);

			// Pairs are compared in order, so [3,5] and [5,3] become different combinations with
			// different ids.
			int maxColorCombId = GetMaxIdForColorComb (matColorComb);
			matColorComb.id = maxColorCombId;
			matColorComb.price = costOfCombination;
			bool alreadyExistsInCombList = false;
			foreach (MaterialColorCombination tmpColCom in GlobalVariables.listOfColorCombinations)
			{
				if (tmpColCom.id == matColorComb.id)
				{
					alreadyExistsInCombList = true;
				}
			}
			// A combination that matched an existing pair is not added again, but its price is
			// still set on the new object, which is then dropped. The file is written in either
			// case.
			if (!alreadyExistsInCombList)
			{
				GlobalVariables.listOfColorCombinations.Add (matColorComb);
				GlobalVariables.dicOfColorCombinations.Add (matColorComb.id, matColorComb);
			}
            
			Parser.SaveColorsXML ("SavedColors");

			Debug.Log ("SAVED COLOR : ID = " + matColorComb.id);
		} else
		{
			Debug.Log ("SAVEING ERROR");
		}
	}

	/// <summary>
	/// Overwrites, in place, the catalog colors referenced by the selected part's combination with
	/// the part material's current colors, so every combination that uses those color ids changes
	/// as well. The dictionary lookup throws KeyNotFoundException if the part's combination id is
	/// not registered.
	/// </summary>
	public void ReplaceColor ()
	{
		string materialName = GlobalVariables.currentShoe.currentMaterialName;
		SubstanceMaterial subMat = GlobalVariables.currentShoe.ReturnMaterial (materialName);
		int colorCobinationId = subMat.idOfCombination;
		MaterialColorCombination materialColorCombination = GlobalVariables.dicOfColorCombinations [colorCobinationId];
		Material tmpWinMat = ReturnMaterialWin (materialName);
		Debug.Log ("ONE COLOR " + subMat.oneColor);
		// A one-color material writes "_Color1" into both referenced ids; a two-color one writes
		// "_Color1" into the first and "_Color2" into the second.
		if (subMat.oneColor)
		{
			for (int i = 0; i < GlobalVariables.listOfColors.Count; i++)
			{
				if (GlobalVariables.listOfColors [i].id == materialColorCombination.colorCobinationIds [0])
				{
					GlobalVariables.listOfColors [i].color = tmpWinMat.GetColor ("_Color1");
				}
				if (GlobalVariables.listOfColors [i].id == materialColorCombination.colorCobinationIds [1])
				{
					GlobalVariables.listOfColors [i].color = tmpWinMat.GetColor ("_Color1");
				}
			}
		} else
		{
			for (int i = 0; i < GlobalVariables.listOfColors.Count; i++)
			{
				if (GlobalVariables.listOfColors [i].id == materialColorCombination.colorCobinationIds [0])
				{
					GlobalVariables.listOfColors [i].color = tmpWinMat.GetColor ("_Color1");
				}
				if (GlobalVariables.listOfColors [i].id == materialColorCombination.colorCobinationIds [1])
				{
					GlobalVariables.listOfColors [i].color = tmpWinMat.GetColor ("_Color2");
				}
			}

		}

		Parser.SaveColorsXML ("SavedColors");
		RefreshColorScrollHolder (subMat.oneColor);
		SelectColorInScrollHolder (materialName);
	}

	/// <summary>
	/// Same depth-first material swap as SetMaterialRecToDecorations, but without skipping children
	/// named "Selected".
	/// </summary>
	public void SetMaterialRec (GameObject parent)
	{
		if (parent != null)
		{
			foreach(Transform child in parent.transform)
			{

				GameObject childGameObject = child.gameObject;

				MeshRenderer meshRenderer = childGameObject.GetComponent<MeshRenderer> ();

				if (meshRenderer != null)
				{
					SetMaterialAllPlatforms (childGameObject.gameObject);
				}    
                
                SetMaterialRec (childGameObject);
                
			}

		}
	}

	/// <summary>
	/// Scans for the highest material id and adds one. With only negative ids or an empty list the
	/// result is 0.
	/// </summary>
	public int GetMaxIdForMat ()
	{
		int max = -1;

		foreach (SubstanceMaterial item in GlobalVariables.listOfAllMaterials)
		{
			if (max < item.id)
			{
				max = item.id;
			}
		}
		max++;
		return max;
	}

	/// <summary>
	/// Returns the id of the last catalog color whose four components exactly equal the given
	/// color. If none matches, returns one past the highest id, giving 0 when only the reserved
	/// negative ids exist. The comparison is exact float equality, so colors that differ only
	/// slightly get separate ids.
	/// </summary>
	public int GetMaxIdForColor (Color color)
	{
		int max = -1;

		foreach (MaterialColor item in GlobalVariables.listOfColors)
		{
			if (color.r == item.color.r && color.g == item.color.g && color.b == item.color.b && color.a == item.color.a)
			{
				max = item.id;
			}
		}


		if (max == -1)
		{
			foreach (MaterialColor item in GlobalVariables.listOfColors)
			{
				if (max < item.id)
				{
					max = item.id;
				}
			}
			max++;
		}
		return max;
	}

	/// <summary>
	/// Same reuse-or-next-id rule as GetMaxIdForColor, applied to ordered pairs of color ids. Both
	/// lists must hold at least two ids or the indexing throws.
	/// </summary>
	public int GetMaxIdForColorComb (MaterialColorCombination tmbComb)
	{
		int max = -1;

		foreach (MaterialColorCombination item in GlobalVariables.listOfColorCombinations)
		{
			if (tmbComb.colorCobinationIds [0] == item.colorCobinationIds [0] && tmbComb.colorCobinationIds [1] == item.colorCobinationIds [1])
			{
				max = item.id;
			}
		}
		if (max == -1)
		{
			foreach (MaterialColorCombination item in GlobalVariables.listOfColorCombinations)
			{
				if (max < item.id)
				{
					max = item.id;
				}
			}
			max++;
		}

		return max;
	}

	/// <summary>
	/// Maps a part name to its shared material. Only the eight short names are recognized, not the
	/// "Shoe...Material" names, and any other value returns null.
	/// </summary>
	public Material ReturnMaterialWin (string typeOfMaterial)
	{
		Material tmpMat = null;
		switch (typeOfMaterial)
		{
			case "Inside": 
				tmpMat = insideWinMat;
				break;
			case "Heel": 
				tmpMat = heelWinMat;
				break;
			case "Accessory": 
				tmpMat = accessoryWinMat;
				break;      
			case "Metal": 
				tmpMat = metalWinMat;
				break;
			case "Outside": 
				tmpMat = outsideWinMat;
				break;
			case "Sole": 
				tmpMat = soleWinMat;
				break;
			case "Outline":
				tmpMat = outlineWinMat;
				break;
			case "InSole":
				tmpMat = inSoleWinMat;
				break;

			

			default :
				break;

		}
		return tmpMat;
	}

	/// <summary>
	/// Starts the selection of a part: it aims the rotation holder at the part, arms the brighten
	/// animation, and rebuilds the material and color lists for that part. Calls made while an
	/// earlier animation is still running are ignored.
	/// </summary>
	public void SetProcedularMaterial(string materialName)
    {
		firstBake = true;
		if (materialAnimated)
		{
			materialForAnimationWin = ReturnMaterialWin (materialName);

			// Floored yaw from 0 to 359. Adding 180 for parts other than Sole and Heel makes the
			// formulas below aim the yaw at 230 degrees for those parts and at 50 for Sole and
			// Heel.
			float holderAngle = rotationHolder.transform.eulerAngles.y;
			int currentAngle = Mathf.FloorToInt(holderAngle);

			if (materialName !="Sole" && materialName != "Heel"){
				currentAngle +=180;
			}

			// Worked example for Outside at yaw 10: currentAngle 190 is in (50, 230), so angle =
			// -(190 - 50) = -140 and the holder turns back to yaw 230. For Sole at yaw 300: 300 >=
			// 230 gives angle 360 - 300 + 50 = 110, which wraps the holder to yaw 50.
			if (currentAngle > 50 && currentAngle < 230)
			{
				angle = currentAngle - 50;
				angle *= -1;
			}
			if (currentAngle <= 50)
			{
				angle = 50 - currentAngle;
			}
			if (currentAngle >= 230)
			{
				angle = 360 - currentAngle + 50;
			}

			timer = 0;
			materialAnimated = false;

			SubstanceMaterial tmpSubMat = GlobalVariables.currentShoe.ReturnMaterial (materialName);

			// Metal and Sole have their own material categories; every other part shares
			// "OtherParts".
			if (materialName == "Metal")
			{
				RefreshMaterialScrollHolder ("Metal");
			} else if (materialName == "Sole")
			{
				RefreshMaterialScrollHolder ("Sole");
			} else
			{
				RefreshMaterialScrollHolder ("OtherParts");
			}
			// The current part name is updated before the selection refreshes below, because they
			// read it to decide what to highlight.
			GlobalVariables.currentShoe.currentMaterialName = materialName;
			substanceCardMenagerScript.RefreshSelection ();
			if (GlobalVariables.currentShoe.currentMaterialName != null) {
				SelectColorInScrollHolder (materialName);
			}
			else {
				SelectColorInScrollHolder (string.Empty);
            }
            Debug.Log("AAAAAAAAAAAAAAAAAAAAQQQQQQQQQQQQQQQQQQQQ  " + tmpSubMat.oneColor);
			RefreshColorScrollHolder(tmpSubMat.oneColor);
		}
	}

	/// <summary>
	/// Does nothing when the requested category is already open; otherwise it records the category,
	/// shows the scroll cards and asks the cards manager to open it.
	/// </summary>
	public void RefreshMaterialScrollHolder (string groupName)
	{
		if (this.groupName != groupName)
		{
			this.groupName = groupName;
			ActivateSCROLLSUBSTANCE (true);
			if (substanceCardMenagerScript != null){
				substanceCardMenagerScript.StartOpenCategory();
			}
		}
	}

	/// <summary>
	/// Rebuilds the color list from the template child "ColorButton", showing only combinations
	/// with non-negative ids. In one-color mode it shows pairs with equal ids, and otherwise pairs
	/// with different ids.
	/// </summary>
	public void RefreshColorScrollHolder (bool oneColor)
	{
		GameObject UiCanvasMainMenu = GameObject.Find ("UiCanvasMainMenu");
		GameObject colorScrollHolder = UiCanvasMainMenu.transform.FindChild("BuildMode3").FindChild("SCROLLholder").FindChild("ScrollMesh2").FindChild("Scroll").gameObject;

		GameObject firstElement = colorScrollHolder.transform.FindChild ("ColorButton").gameObject;

		// Children whose names contain "NATIVE" are passed back to the native ad manager before
		// the clearing loop below.
		foreach (Transform child in colorScrollHolder.transform){
			if (child.name.Contains("NATIVE")){
				FacebookNativeManager.Instance.SetNativeAdBtn(child.gameObject);
			}
		}
		// Destroy is deferred until the end of the frame, so destroying children while iterating
		// the transform does not skip any of them. The template and the "Image" child are kept.
		foreach (Transform child in colorScrollHolder.transform) {
			
			if (child.name != "ColorButton" && child.name != "Image") {
				Destroy (child.gameObject);
			}
		}
		// Counts the buttons created, starting at 1, so an ad is inserted after every
		// stepForNativeAds-th button; with a step of 5 that is after buttons 5, 10 and so on. If
		// the manager has no ad ready, none is added.
		int index = 1;

        foreach (MaterialColorCombination colorComb in GlobalVariables.listOfColorCombinations) {
            if (colorComb.id > -1) {
                if (oneColor && colorComb.colorCobinationIds[0] == colorComb.colorCobinationIds[1]) {

                    GameObject newButton = Instantiate (firstElement, colorScrollHolder.transform.position, colorScrollHolder.transform.rotation);
                    newButton.gameObject.SetActive(true);
                    // SetParent keeps the world transform by default, so the local scale is reset
                    // to 1 afterwards to undo the scale of the scroll container.
                    newButton.transform.SetParent (colorScrollHolder.transform);
                    newButton.GetComponent<ScrollItem> ().SetColor (colorComb);

                    newButton.transform.FindChild ("Id").GetChild (0).GetComponent<Text> ().text = colorComb.id.ToString ();
				
                    newButton.name = "DiffuseColor_" + colorComb.id;
                    newButton.transform.localScale = new Vector3 (1, 1, 1);
                    if (index % GlobalVariables.stepForNativeAds == 0)
                    {
                        GameObject nativeAd = FacebookNativeManager.Instance.GetNativeAd();
                        if (nativeAd != null)
                        {

                            nativeAd.GetComponent<LayoutElement>().minHeight = 88;
                            nativeAd.GetComponent<LayoutElement>().minWidth = 140;
                            nativeAd.transform.SetParent(colorScrollHolder.transform);
                            nativeAd.transform.localScale = new Vector3(1, 1, 1);

                        }
                    }
				    index++;
                }
                if (!oneColor && colorComb.colorCobinationIds[0] != colorComb.colorCobinationIds[1]) {

                    GameObject newButton = Instantiate (firstElement, colorScrollHolder.transform.position, colorScrollHolder.transform.rotation);
                    newButton.gameObject.SetActive(true);
                    newButton.transform.SetParent (colorScrollHolder.transform);
                    newButton.GetComponent<ScrollItem> ().SetColor (colorComb);

                    newButton.transform.FindChild ("Id").GetChild (0).GetComponent<Text> ().text = colorComb.id.ToString ();

                    newButton.name = "DiffuseColor_" + colorComb.id;
                    newButton.transform.localScale = new Vector3 (1, 1, 1);
                    if (index % GlobalVariables.stepForNativeAds == 0)
                    {
                        GameObject nativeAd = FacebookNativeManager.Instance.GetNativeAd();
                        if (nativeAd != null)
                        {

                            nativeAd.GetComponent<LayoutElement>().minWidth = 140;
                            nativeAd.GetComponent<LayoutElement>().minHeight = 88;
                            nativeAd.transform.SetParent(colorScrollHolder.transform);
                            nativeAd.transform.localScale = new Vector3(1, 1, 1);

                        }
                    }
                    index++;
                }
            }
		}
	}

	/// <summary>
	/// Highlights the color button whose combination id matches the named part's combination and
	/// clears the highlight on every other button. An empty name uses the current part instead.
	/// </summary>
	public void SelectColorInScrollHolder (string newMaterialName)
	{
		int idOfColorCombination;
		if (newMaterialName != string.Empty) {
			
			idOfColorCombination = GlobalVariables.currentShoe.ReturnMaterial (newMaterialName).idOfCombination;
		
		} else {
			idOfColorCombination = GlobalVariables.currentShoe.ReturnMaterial (GlobalVariables.currentShoe.currentMaterialName).idOfCombination;
		}
		GameObject UiCanvasMainMenu = GameObject.Find ("UiCanvasMainMenu");
		GameObject colorScrollHolder = UiCanvasMainMenu.transform.FindChild("BuildMode3").FindChild("SCROLLholder").FindChild("ScrollMesh2").FindChild("Scroll").gameObject;

		foreach (Transform colorButton in colorScrollHolder.transform)
		{
            // Skips the template, the "Image" child and ad entries, because they have no
            // ScrollItem whose combination could be compared.
            if (colorButton.name != "ColorButton" && colorButton.name != "Image" && !colorButton.name.Contains("NATIVE")) {

                if (idOfColorCombination == colorButton.transform.GetComponent<ScrollItem>().currentColorCobination.id)
                {

                    // Only when a part name is given, the matched button's color order is flipped
                    // so that its rotated state matches the material's reverseColorsComb flag.
                    if (newMaterialName != string.Empty && GlobalVariables.currentShoe.ReturnMaterial(newMaterialName).idOfCombination == idOfColorCombination && GlobalVariables.currentShoe.ReturnMaterial(newMaterialName).reverseColorsComb != colorButton.GetComponent<ScrollItem>().isRotatedColors)
                    {
                        colorButton.GetComponent<ScrollItem>().RotateColors();
					}
					colorButton.transform.FindChild ("Selected").GetComponent<Image> ().enabled = true;
				} else
				{
                    colorButton.transform.FindChild("Selected").GetComponent<Image>().enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Shows or hides every card under the substance ScrollHolder. Hiding also clears groupName so
	/// the next refresh reopens a category. Each child other than "COLLIDER" must have a first
	/// child holding "Price" and "PriceIOS", and the "PriceIOS" label is the one shown.
	/// </summary>
	public void ActivateSCROLLSUBSTANCE(bool activate){
		if(!activate){
			groupName = string.Empty;
		}
		avtivatedScrollHolder = activate;
		GameObject SCROLLSUBSTANCE = GameObject.Find("SCROLLSUBSTANCE");
        GameObject ScrollHolder = SCROLLSUBSTANCE.transform.FindChild("ScrollHolder").gameObject;
		foreach (Transform child in ScrollHolder.transform) {
			child.gameObject.SetActive(activate);
            if (child.name != "COLLIDER") {
                child.GetChild(0).FindChild("Price").gameObject.SetActive(false);
                child.GetChild(0).FindChild("PriceIOS").gameObject.SetActive(true);
            }
		}

	}

	/// <summary>
	/// Puts every part back to its default: the first Metal, OtherParts and Sole catalog entries
	/// paired with the reserved color combinations. Outline is given -7, the same combination as
	/// Outside.
	/// </summary>
	public void ResetMaterials ()
	{
		if (firstBake)
		{
			// The full path also resets the accessory selection and the tutorial flag, and forgets
			// the shoe's references to its original models.
			accessoriesMenagerScript.idOfAccessories = -1;
			accessoriesMenagerScript.playedTutorial = false;

			SubstanceMaterial substanceMaterial = new SubstanceMaterial ();
			if (GlobalVariables.currentShoe != null)
			{
				GlobalVariables.currentShoe.refToOriginalModels.Clear ();

				substanceMaterial = GlobalVariables.listOfMaterialsForMetal [0];
				substanceMaterial.idOfCombination = -5;
				substanceMaterial.materialName = "Metal";
				GlobalVariables.currentShoe.SetMaterial (substanceMaterial);

				// SubstanceMaterial is a class, since a member of the ReturnMaterial result is
				// assigned elsewhere in this class. This variable therefore refers to the first
				// OtherParts catalog entry itself, and the assignments below change that entry's
				// fields between each SetMaterial call. The same holds for the Metal and Sole
				// entries.
				substanceMaterial = GlobalVariables.listOfMaterialsForOtherParts [0];
				substanceMaterial.idOfCombination = -1;
				substanceMaterial.materialName = "Accessory";
				GlobalVariables.currentShoe.SetMaterial (substanceMaterial);

				substanceMaterial.idOfCombination = -3;
				substanceMaterial.materialName = "Inside";
				GlobalVariables.currentShoe.SetMaterial (substanceMaterial);

				substanceMaterial.idOfCombination = -4;
				substanceMaterial.materialName = "InSole";
				GlobalVariables.currentShoe.SetMaterial (substanceMaterial);

				substanceMaterial.idOfCombination = -2;
				substanceMaterial.materialName = "Heel";
				GlobalVariables.currentShoe.SetMaterial (substanceMaterial);

				substanceMaterial.idOfCombination = -7;
				substanceMaterial.materialName = "Outside";
				GlobalVariables.currentShoe.SetMaterial (substanceMaterial);


				substanceMaterial = GlobalVariables.listOfMaterialsForSole [0];
				substanceMaterial.idOfCombination = -8;
				substanceMaterial.materialName = "Sole";
				GlobalVariables.currentShoe.SetMaterial (substanceMaterial);

				substanceMaterial.idOfCombination = -7;
				substanceMaterial.materialName = "Outline";
				GlobalVariables.currentShoe.SetMaterial (substanceMaterial);
                
				// Pushes all eight shared materials onto the shoe after the defaults are applied.
				UpdateMaterialsWinAndroid (string.Empty);
			}      
		} else
		{
			// Applies the same defaults as above but skips the accessory reset and the push of
			// materials, then sets firstBake so the next call takes the full path.
			if (GlobalVariables.currentShoe != null)
			{
				SubstanceMaterial substanceMaterial = new SubstanceMaterial ();

				substanceMaterial = GlobalVariables.listOfMaterialsForMetal [0];
				substanceMaterial.idOfCombination = -5;
				substanceMaterial.materialName = "Metal";
				GlobalVariables.currentShoe.SetMaterial (substanceMaterial);

				substanceMaterial = GlobalVariables.listOfMaterialsForOtherParts [0];
				substanceMaterial.idOfCombination = -1;
				substanceMaterial.materialName = "Accessory";
				GlobalVariables.currentShoe.SetMaterial (substanceMaterial);

				substanceMaterial.idOfCombination = -3;
				substanceMaterial.materialName = "Inside";
				GlobalVariables.currentShoe.SetMaterial (substanceMaterial);

				substanceMaterial.idOfCombination = -4;
				substanceMaterial.materialName = "InSole";
				GlobalVariables.currentShoe.SetMaterial (substanceMaterial);

				substanceMaterial.idOfCombination = -2;
				substanceMaterial.materialName = "Heel";
				GlobalVariables.currentShoe.SetMaterial (substanceMaterial);

				substanceMaterial.idOfCombination = -7;
				substanceMaterial.materialName = "Outside";
				GlobalVariables.currentShoe.SetMaterial (substanceMaterial);


				substanceMaterial = GlobalVariables.listOfMaterialsForSole [0];
				substanceMaterial.idOfCombination = -8;
				substanceMaterial.materialName = "Sole";
				GlobalVariables.currentShoe.SetMaterial (substanceMaterial);

				substanceMaterial.idOfCombination = -7;
				substanceMaterial.materialName = "Outline";
				GlobalVariables.currentShoe.SetMaterial (substanceMaterial);
			}
			firstBake = true;
		}   
	}

	/// <summary>
	/// With an empty name, applies all eight shared materials to the current shoe; otherwise
	/// applies only the named part. Names other than the eight short part names do nothing.
	/// </summary>
	public void UpdateMaterialsWinAndroid (string currentMat)
	{
		if (currentMat == string.Empty)
		{
			GlobalVariables.currentShoe.SetMaterialWinAndroid (accessoryWinMat, "Accessory");
			GlobalVariables.currentShoe.SetMaterialWinAndroid (heelWinMat, "Heel");
			GlobalVariables.currentShoe.SetMaterialWinAndroid (insideWinMat, "Inside");
			GlobalVariables.currentShoe.SetMaterialWinAndroid (inSoleWinMat, "InSole");
			GlobalVariables.currentShoe.SetMaterialWinAndroid (metalWinMat, "Metal");
			GlobalVariables.currentShoe.SetMaterialWinAndroid (outlineWinMat, "Outline");
			GlobalVariables.currentShoe.SetMaterialWinAndroid (outsideWinMat, "Outside");
			GlobalVariables.currentShoe.SetMaterialWinAndroid (soleWinMat, "Sole");
		} else
		{
			switch (currentMat)
			{
				case "Inside":
					GlobalVariables.currentShoe.SetMaterialWinAndroid (insideWinMat, "Inside");
					break;
				case "Heel":
					GlobalVariables.currentShoe.SetMaterialWinAndroid (heelWinMat, "Heel");
					break;
				case "Accessory":
					GlobalVariables.currentShoe.SetMaterialWinAndroid (accessoryWinMat, "Accessory");
					break;
				case "Metal":
					GlobalVariables.currentShoe.SetMaterialWinAndroid (metalWinMat, "Metal");
					break;
				case "Outside":
					GlobalVariables.currentShoe.SetMaterialWinAndroid (outsideWinMat, "Outside");
					break;
				case "Sole":
					GlobalVariables.currentShoe.SetMaterialWinAndroid (soleWinMat, "Sole");
					break;
				case "Outline":
					GlobalVariables.currentShoe.SetMaterialWinAndroid (outlineWinMat, "Outline");
					break;
				case "InSole":
					GlobalVariables.currentShoe.SetMaterialWinAndroid (inSoleWinMat, "InSole");
					break;



				default :
					break;

			}
		}
	}

	/// <summary>
	/// Applies a chosen catalog material to the selected part. Unless it comes from loading, the
	/// material is first renamed to the part and given the part's current combination, so the
	/// part's colors stay the same.
	/// </summary>
	public void SetMaterial(SubstanceMaterial material, bool fromLoad){
		RefreshColorScrollHolder (material.oneColor);
		string materialType = GlobalVariables.currentShoe.currentMaterialName;
        if (!fromLoad){
            material.materialName = materialType; 
            material.idOfCombination = GlobalVariables.currentShoe.ReturnMaterial(materialType).idOfCombination;
        }
		GlobalVariables.currentShoe.SetMaterial(material);
        
		// Changes to Sole also push the Outline material.
		if (materialType == "Sole")
        {
			UpdateMaterialsWinAndroid ("Outline");
		}
		UpdateMaterialsWinAndroid (materialType);
		SelectColorInScrollHolder (materialType);
		substanceCardMenagerScript.RefreshSelection ();

	}

	public void UpdateMaterilasForPreview (int colorComb)
	{
		SubstanceCardsManager substanceManagerScrollScript = GameObject.Find ("SCROLLSUBSTANCE").transform.FindChild ("ScrollHolder").GetComponent<SubstanceCardsManager> ();

		string groupName = this.groupName;
		this.groupName = string.Empty;
		RefreshMaterialScrollHolder (groupName);
	}

	/// <summary>
	/// Applies a color combination to the selected part by changing only its combination id, then
	/// updates the highlight, the shoe material and the shared material. A Sole change also updates
	/// Outline.
	/// </summary>
	public void ChangeColor (MaterialColorCombination matColorsComb)
	{
		string materialType = GlobalVariables.currentShoe.currentMaterialName;
		SubstanceMaterial newMateial = GlobalVariables.currentShoe.ReturnMaterial (materialType);

		GlobalVariables.currentShoe.ReturnMaterial (materialType).idOfCombination = matColorsComb.id;
		// Runs after the id is changed, so the empty name makes it read the selected part's new
		// combination and highlight that button.
		SelectColorInScrollHolder (string.Empty);
		GlobalVariables.currentShoe.SetMaterial (newMateial);
		UpdateMaterialsWinAndroid (materialType);
		if (materialType == "Sole")
		{
			UpdateMaterialsWinAndroid ("Outline");
		}
	}
}
