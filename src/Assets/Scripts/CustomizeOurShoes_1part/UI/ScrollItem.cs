/*
 * A list button that can stand for one shoe part, a color combination, an accessory, a material or
 * a saved design. Which one it is depends on which of its current fields or saveItem a Set method
 * filled. Awake must run first, because it finds the model, material, accessory and menu managers
 * that every handler calls. Each Set method fills the button and decides whether the item is
 * locked and shows a price. Each click handler either opens this button's Buy overlay while a
 * price is showing, or applies the item through the managers. onBuyClick runs the purchase and, if
 * it succeeds, replays the click handler.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;
using ArabicSupport;

public class ScrollItem : MonoBehaviour {
	/// <summary>
	/// Found once in Awake by fixed scene paths and never looked up again.
	/// </summary>
	private ModelMenager modelMenagerScript;
	private MaterialMenager materialMenagerScript;
	private AccessoriesMenager accessoriesMenagerScript;
	private MenuManager menuManagerScript;

	/// <summary>
	/// True while the two color swatches are shown turned by 180 degrees. RotateColors is the only
	/// method that changes it after Awake.
	/// </summary>
	public bool isRotatedColors;

	/// <summary>
	/// Only the fields for the kind of item this button holds are non-null.
	/// SetImageAndTextToButton, onClick and onBuyClick choose their branch by which one is set.
	/// </summary>
	public BackShoe currentBackShoe;
	public FrontShoe currentFrontShoe;
	public FrontSole currentFrontSole;
	public BackSole currentBackSole;
	public SaveItem saveItem;
	public SubstanceMaterial currentMaterial;
	public MaterialColorCombination currentColorCobination;
	public Accessories currentAccessories;

    /// <summary>
    /// Set from the part in SetImageAndTextToButton. Saved-design buttons keep the default 0.
    /// </summary>
    public int ID;
	
	private float tmpZoom;
	
	public void Awake() {
		isRotatedColors = false;
		// Unity's Find and FindChild return null for a missing name, so a broken hierarchy throws
		// a NullReferenceException on this chain.
		GameObject scriptObj = GameObject.Find("ShoeStandScene").transform.FindChild("HolderCamera").FindChild("SceneCamera").gameObject;
		modelMenagerScript = scriptObj.GetComponent<ModelMenager>();
		materialMenagerScript = scriptObj.GetComponent<MaterialMenager>();
		accessoriesMenagerScript = scriptObj.GetComponent<AccessoriesMenager>();

		menuManagerScript = GameObject.Find("UiCanvasMainMenu").GetComponent<MenuManager >();
	}
	
	public void SetSaveItem(SaveItem sItem)
	{
		saveItem = sItem;
		// Writes the day.month.year date with 24-hour time. SetImageAndTextToButton later
		// overwrites this text in a different format when it is called with a null part.
		gameObject.transform.FindChild("Panel").FindChild("Panel").FindChild("Date").FindChild("Date").GetComponent<Text>().text = sItem.date.ToString("dd.MM.yyyy HH:mm:ss");
	}
	
	public void SetColor(MaterialColorCombination colorComb)
	{
		currentColorCobination = colorComb;

		// The item counts as unlocked when it is free, already in the purchased list, or when
		// everything is unlocked. Unlocked shows the Switch and hides the price; locked hides the
		// Switch and shows the price number. PriceIOS is hidden in both cases.
		if (colorComb.price == 0 || SaveMenager.purchasedColors.Contains(colorComb.id) || GlobalVariables.unlockAll)
			{
			gameObject.transform.FindChild("colors").FindChild("Group").FindChild("Switch").gameObject.SetActive(true);
			gameObject.transform.FindChild("Price").gameObject.SetActive(false);
			gameObject.transform.FindChild("PriceIOS").gameObject.SetActive(false);
		}

		else
		{
			gameObject.transform.FindChild("colors").FindChild("Group").FindChild("Switch").gameObject.SetActive(false);
			gameObject.transform.FindChild("Price").gameObject.SetActive(true);
			gameObject.transform.FindChild("PriceIOS").gameObject.SetActive(false);
			
			var text = gameObject.transform.FindChild("Price").FindChild("Text").GetComponent<Text>();
				text.text = colorComb.price.ToString();
		}

		// This check runs after the price branch, so it overrides the Switch set above. With two
		// equal ids, swapping the colors would change nothing.
		if (colorComb.colorCobinationIds[0]== colorComb.colorCobinationIds[1])
		{
			gameObject.transform.FindChild("colors").FindChild("Group").FindChild("Switch").gameObject.SetActive(false);
		}
		
		Image color_1 = gameObject.transform.FindChild("colors").FindChild("Group").FindChild("Rotation").FindChild("Color_1").GetComponent<Image>();
		Image color_2 = gameObject.transform.FindChild("colors").FindChild("Group").FindChild("Rotation").FindChild("Color_2").GetComponent<Image>();
		
		List<int> listColorIds = new List<int>();
		
		foreach (var id in colorComb.colorCobinationIds)
		{
			listColorIds.Add(id);
		}
		
		var listOfColors = new List<Color>();
		
		// Each id is looked up by a linear search of the global palette. An id found twice in the
		// palette adds two colors.
		foreach (var id in listColorIds)
		{
			foreach (var color in GlobalVariables.listOfColors)
			{
				if (color.id == id)
				{
					listOfColors.Add (color.color);
				}
			}
		}
		
		// The swatches are painted only when exactly two colors were found. If one id is missing
		// from the palette, the count is 1 and both images keep their old colors.
		if (listOfColors.Count == 2)
		{
			color_1.color = listOfColors[0];
			color_2.color = listOfColors[1];
		}
	}

	public void SetAccessories(Accessories aces) {
		currentAccessories = aces;
		
		// Uses the same unlock test as SetColor, but with no Switch to toggle.
		if (aces.price == 0 || SaveMenager.purchasedAccessories.Contains(aces.id) || GlobalVariables.unlockAll)
		{
			gameObject.transform.FindChild("Price").gameObject.SetActive(false);
			gameObject.transform.FindChild("PriceIOS").gameObject.SetActive(false);
		}
		
		else
		{
			gameObject.transform.FindChild("Price").gameObject.SetActive(true);
			gameObject.transform.FindChild("PriceIOS").gameObject.SetActive(false);
			
			var text = gameObject.transform.FindChild("Price").FindChild("Text").GetComponent<Text>();
			text.text = aces.price.ToString();
		}
	}

	/// <summary>
	/// Builds a Resources path to the thumbnail and loads it. Sole fields are checked before the
	/// shoe type, because sole images are grouped by heel height. Example: with currentBackSole
	/// set, height "HighHeels" and part id 12, the path is "Screens/SOLES/HighHeels/BACK/12". Any
	/// type other than "boots" or "regular" falls into SANDALS.
	/// </summary>
	public void SetImageAndTextToButton(PartOfShoe part)
	{
        // A null part means this is a saved-design button. In that case saveItem must already be
        // set, because it is read further down.
        if (part != null)
        {
            ID = part.id;
        }

		string type = GlobalVariables.currentShoe.typeOfShoes;
		string height = GlobalVariables.currentShoe.heightOfHeels;

		string groupPath = string.Empty;
		
		// The callers store the sole field before calling this method, so these null checks see
		// which sole this button represents.
		if(currentBackSole != null || currentFrontSole != null)
		{
			if(height == "HighHeels")
			{
				if(currentBackSole != null)
				{
					groupPath = "Screens/SOLES/"+height+"/BACK/";
				}
				else 
				{
					groupPath = "Screens/SOLES/"+height+"/FRONT/" ;
				}
			}
			else
			{
				groupPath = "Screens/SOLES/"+height+"/";
			}
		}
		else if(type == "boots")
		{
			groupPath = "Screens/BOOTS/"+height+"/" ;
		}
        else if (type == "regular")
        {
            groupPath = "Screens/REGULAR/" + height + "/";
        }
		else
		{
			groupPath = "Screens/SANDALS/"+height+"/";
		}


		
		if (part != null)
		{
			groupPath += part.id;
		}
		
		Texture2D texture = Resources.Load<Texture2D> (groupPath);
		
		if(part != null)
		{
			gameObject.name = "Button_" + part.id.ToString();

			// Uses the same unlock test as the other Set methods. The purchased-models list covers
			// every part kind.
			if(part.price == 0 || SaveMenager.purchasedModels.Contains(part.id) || GlobalVariables.unlockAll)
			{
				gameObject.transform.FindChild("Price").gameObject.SetActive(false);
				gameObject.transform.FindChild("PriceIOS").gameObject.SetActive(false);
			}
			else
			{
				var text = gameObject.transform.FindChild("Price").FindChild("Text").GetComponent<Text>();
				text.text = part.price.ToString();
				gameObject.transform.FindChild("PriceIOS").gameObject.SetActive(false);
			}

			string parts = string.Empty;
			
			parts+= part.objectName;
			parts+= ": ";
			
			foreach (var p in part.listPart)
			{
				parts += p;
				
				if (part.listPart.IndexOf(p) != part.listPart.Count - 1)
				{
					parts += ", ";
				}
			}
		}
		else
		{
			gameObject.name = "Button_" + saveItem.indexName.ToString();
			
			Text text2 = gameObject.transform.FindChild("Panel").FindChild("Panel").FindChild("Date").FindChild("Date").GetComponent<Text>();
			// Replaces the text from SetSaveItem with the short date and the long time, separated
			// by spaces.
			text2.text = saveItem.date.ToShortDateString() + "    " + saveItem.date.ToLongTimeString();
		}
		
		if (texture != null)
		{
			Sprite screenshotSprite = new Sprite();
			Image image = null;
			int xOffset = 0;
			
			if(part != null)
			{
				image = this.gameObject.GetComponent<Image>();
			}
			else
			{
				// Picks a square crop of height by height from the center. Example: for 1280x720,
				// the offset is (1280-720)/2 = 280, so the crop spans x from 280 to 1000. Part
				// thumbnails use offset 0, which is the left square.
				xOffset = (texture.width - texture.height) / 2;
				image = gameObject.transform.FindChild("Panel").FindChild("Panel1").FindChild("ScreenShot").FindChild("Image").GetComponent<Image>();
			}
			
			// The rectangle uses the height for both sides, so the texture must be at least as
			// wide as it is tall. The pivot sits at the bottom-left corner.
			screenshotSprite = Sprite.Create(texture, new Rect(xOffset, 0, texture.height, texture.height), new Vector2(0,0));
			image.sprite = screenshotSprite;
		}
	}

	public void SetBackShoe(BackShoe bShoe)
	{
		// The field is stored before the call so that the path choice in SetImageAndTextToButton
		// can see it.
		currentBackShoe = bShoe;
		SetImageAndTextToButton(bShoe);
	}
	
	public void SetBackSole(BackSole bSole)
	{
		currentBackSole = bSole;
		SetImageAndTextToButton(bSole);
	}
	public void SetFrontShoe(FrontShoe fShoe)
	{
		currentFrontShoe = fShoe;
		SetImageAndTextToButton(fShoe);
	}
	
	public void SetFrontSole(FrontSole fSole)
	{
		currentFrontSole = fSole;
		SetImageAndTextToButton(fSole);
	}

	public void SetMaterial()
	{
		// Applies currentMaterial, so SetMaterial(mat) must have run on this button first.
		materialMenagerScript.SetMaterial(currentMaterial, false);
	}	

	public void SetMaterial(SubstanceMaterial mat)
	{
		currentMaterial = mat;
		Image image = this.GetComponent<Image>();
	}
	
	public void onClickLoad()
	{
		// Parser fills GlobalVariables.currentShoe from the saved item. Every later step reads
		// that shared shoe, not saveItem.
		materialMenagerScript.firstBake = true;

		Parser.GetCurrentDesign(saveItem);
		
		// The shoes group is moved up or down by the offset stored for this heel height.
		var currentPositionOnY = modelMenagerScript.translateByYForHeights[GlobalVariables.currentShoe.heightOfHeels];
		
		GameObject.Find("ShoeStandScene").transform.FindChild("RotationHolder").FindChild("Shoes").transform.localPosition = currentPositionOnY;
		
		// Parts are rebuilt in a fixed order for each type. Boots put the front shoe on first and
		// add the front sole only for high heels. Regular shoes and sandals put on soles before
		// the uppers. Every sole call reads frontShoe.pointy, so frontShoe must be non-null
		// whenever a sole is loaded. Other types load no parts.
		if(GlobalVariables.currentShoe.typeOfShoes == "boots")
		{
			if (GlobalVariables.currentShoe.frontShoe!=null)
			{
				modelMenagerScript.SetFrontShoeBootOnModel(GlobalVariables.currentShoe.frontShoe);
			}
			
			if (GlobalVariables.currentShoe.backSole!=null)
			{
				modelMenagerScript.SetBackSoleOnModel(GlobalVariables.currentShoe.backSole, GlobalVariables.currentShoe.frontShoe.pointy, false);
			}
			
			if (GlobalVariables.currentShoe.heightOfHeels == "HighHeels" && GlobalVariables.currentShoe.frontSole != null)
			{
				modelMenagerScript.SetFrontSoleOnModel(GlobalVariables.currentShoe.frontSole, GlobalVariables.currentShoe.frontShoe.pointy, false);
			}
		}
		else if (GlobalVariables.currentShoe.typeOfShoes == "regular" ||
		         GlobalVariables.currentShoe.typeOfShoes == "sandals")
		{
			if(GlobalVariables.currentShoe.heightOfHeels == "HighHeels")
			{
				if (GlobalVariables.currentShoe.backSole!=null)
				{
					modelMenagerScript.SetBackSoleOnModel(GlobalVariables.currentShoe.backSole, GlobalVariables.currentShoe.frontShoe.pointy, false);
				}
				if (GlobalVariables.currentShoe.frontSole!=null)
				{
					modelMenagerScript.SetFrontSoleOnModel(GlobalVariables.currentShoe.frontSole, GlobalVariables.currentShoe.frontShoe.pointy, true);
				}
				if(GlobalVariables.currentShoe.frontShoe != null)
				{
					modelMenagerScript.SetFrontShoeOnModel(GlobalVariables.currentShoe.frontShoe, false);
				}
				if (GlobalVariables.currentShoe.backShoe!=null)
				{
					modelMenagerScript.SetBackShoeOnModel(GlobalVariables.currentShoe.backShoe);
				}
			}
			else
			{
				if (GlobalVariables.currentShoe.frontSole!=null)
				{
					modelMenagerScript.SetFrontSoleOnModel(GlobalVariables.currentShoe.frontSole, GlobalVariables.currentShoe.frontShoe.pointy, true);
				}
				if (GlobalVariables.currentShoe.backSole!=null)
				{
					modelMenagerScript.SetBackSoleOnModel(GlobalVariables.currentShoe.backSole, GlobalVariables.currentShoe.frontShoe.pointy, false);
				}
				if (GlobalVariables.currentShoe.frontShoe!=null)
				{
						modelMenagerScript.SetFrontShoeOnModel(GlobalVariables.currentShoe.frontShoe, false);
				}
				if (GlobalVariables.currentShoe.backShoe!=null)
				{
					modelMenagerScript.SetBackShoeOnModel(GlobalVariables.currentShoe.backShoe);
				}
			}
		}
		
		
		// Old accessories are cleared before the saved ones are recreated, so loading never stacks
		// two designs.
		accessoriesMenagerScript.ClearAllAccesories();
		
		foreach (var item in GlobalVariables.currentShoe.listOfAccessories)
		{
			// typeOfAccessories is reset before each CreateAccessories call.
			accessoriesMenagerScript.typeOfAccessories = string.Empty; 
			
			GameObject newAccessories = accessoriesMenagerScript.CreateAccessories(item.id);
			
			// The first child's renderer is switched on. The saved position, rotation and scale
			// are then restored, and the object is registered in the shoe's accessory map with its
			// mesh name.
			newAccessories.transform.GetChild(0).GetComponent<Renderer>().enabled = true;
			
			newAccessories.transform.localPosition = item.position;
			newAccessories.transform.localEulerAngles = item.rotation;
			newAccessories.transform.localScale = (item.scale );
			
			GlobalVariables.currentShoe.accessories.Add(newAccessories, item.meshName);
		}
	}
	
	public void onAccessoriesClick()
	{
		// A showing price means the item is locked. The Buy overlay is hidden on every sibling
		// except those named with NATIVE, then shown on this one, so only one Buy is open at a
		// time. Every such sibling must have a Buy child.
		if (gameObject.transform.FindChild("Price").gameObject.activeSelf ||
		    gameObject.transform.FindChild("PriceIOS").gameObject.activeSelf)
		{
			foreach (Transform child in base.transform.parent.transform)
			{
				if (!child.name.Contains("NATIVE"))
				{
					child.transform.FindChild("Buy").gameObject.SetActive(false);
				}
			}
			
			gameObject.transform.FindChild("Buy").gameObject.SetActive(true);
		}
		else
		{
			// The selection is refreshed only when this accessory is not already the selected one.
			if (currentAccessories != null && accessoriesMenagerScript.idOfAccessories != currentAccessories.id)
			{
				accessoriesMenagerScript.idOfAccessories = currentAccessories.id;
				accessoriesMenagerScript.RefreshSelect();
			}
		}
	}
	
	public void onBuyClick(string whatToSave)
	{
		// The codes "col", "acc" and "mod" are passed on to SaveMenager.BuyItem. Any other code is
		// sent with id -1 and price 0.
		int idItem = -1;
		int priceItem = 0;
		string nameOfItem = string.Empty;
		
		switch(whatToSave)
		{
		case "col":
			idItem = currentColorCobination.id;
			priceItem = currentColorCobination.price;
			
			// The Switch and the refresh flag are set before the purchase result is known.
			if (currentColorCobination.colorCobinationIds[0]!=currentColorCobination.colorCobinationIds[1])
			{
				gameObject.transform.FindChild("colors").FindChild("Group").FindChild("Switch").gameObject.SetActive(true);
			}
			else
			{
				gameObject.transform.FindChild("colors").FindChild("Group").FindChild("Switch").gameObject.SetActive(false);
			}
			
			nameOfItem = "colors";
			materialMenagerScript.refresh = true;
			break;
			
		case "acc":
			idItem = currentAccessories.id;
			priceItem = currentAccessories.price;
			nameOfItem = "accessories";
			break;
			
		case "mod":
			// The checks run in the order back shoe, back sole, front shoe, front sole, so the
			// last non-null field decides the item bought.
			if (currentBackShoe != null)
			{
				idItem = currentBackShoe.id;
				priceItem = currentBackShoe.price;
				nameOfItem = "backShoe";
			}
			
			if (currentBackSole != null)
			{
				idItem = currentBackSole.id;
				priceItem = currentBackSole.price;
				nameOfItem = "backSole";
			}
			
			if (currentFrontShoe != null)
			{
				idItem = currentFrontShoe.id;
				priceItem = currentFrontShoe.price;
				nameOfItem = "frontShoe";
			}
			
			if (currentFrontSole != null)
			{
				idItem = currentFrontSole.id;
				priceItem = currentFrontSole.price;
				nameOfItem = "frontSole";
			}
			
			
			break;
		}
		
		// On success, Buy and Price are hidden. PriceIOS is already hidden by every Set method, so
		// the replayed click handler takes its apply branch.
		if (SaveMenager.BuyItem(idItem, priceItem, whatToSave))
		{	
			gameObject.transform.FindChild("Buy").gameObject.SetActive(false);
			gameObject.transform.FindChild("Price").gameObject.SetActive(false);

			switch(whatToSave)
			{
			case "col":
				onColorClick();
				break;
				
			case "acc":
				onAccessoriesClick();
				break;
				
			case "mod":
				onClick();
				break;
			}
		}
	}
	
	public void onClick()
	{		
		// Clears the highlight on all non-NATIVE siblings before deciding, so even a locked click
		// removes the old highlight.
		foreach (Transform child in base.transform.parent.transform)
		{
			if (!child.name.Contains("NATIVE"))
			{
				child.transform.FindChild("Selected").GetComponent<Image>().enabled = false;
			}
		}
		
		if (gameObject.transform.FindChild("Price").gameObject.activeSelf ||
		    gameObject.transform.FindChild("PriceIOS").gameObject.activeSelf)
		{
			foreach (Transform child in base.transform.parent.transform)
			{
				if (!child.name.Contains("NATIVE"))
				{
					child.transform.FindChild("Buy").gameObject.SetActive(false);
				}
			}
			
			gameObject.transform.FindChild("Buy").gameObject.SetActive(true);
		}
		else
		{
			gameObject.transform.FindChild("Selected").GetComponent<Image>().enabled = true;
			
			// The else-if chain applies at most one part. A part is applied only when it differs
			// from the one already on the current shoe.
			if (currentBackShoe!=null && currentBackShoe!=GlobalVariables.currentShoe.backShoe)
			{
				modelMenagerScript.SetBackShoeOnModel(currentBackShoe);
			}
			else if (currentBackSole!=null && currentBackSole!=GlobalVariables.currentShoe.backSole)
			{
				modelMenagerScript.SetBackSoleOnModel(currentBackSole, GlobalVariables.currentShoe.frontShoe.pointy, false);
			}
			else if (currentFrontShoe!=null && currentFrontShoe!=GlobalVariables.currentShoe.frontShoe)
			{
				// Boots use their own front-shoe setter.
				if (GlobalVariables.currentShoe.typeOfShoes == "boots")
				{

					modelMenagerScript.SetFrontShoeBootOnModel(currentFrontShoe);
				}
				else
				{
					modelMenagerScript.SetFrontShoeOnModel(currentFrontShoe, false);
				}
			}
			else if (currentFrontSole!=null && currentFrontSole!=GlobalVariables.currentShoe.frontSole)
			{
				modelMenagerScript.SetFrontSoleOnModel(currentFrontSole, GlobalVariables.currentShoe.frontShoe.pointy, false);
			}   
		}
	}
	
	public void onSwitchColorClick()
	{
		// Toggles the reverse flag on the shared material. The animation plays only when the flag
		// and this button's isRotatedColors disagree, which brings the swatches back in line with
		// the material.
		var material = GlobalVariables.currentShoe.ReturnMaterial(GlobalVariables.currentShoe.currentMaterialName);
		
		material.reverseColorsComb = !material.reverseColorsComb;
		
		if (material.reverseColorsComb != isRotatedColors)
		{
			RotateColors();
		}
		
		materialMenagerScript.ChangeColor(currentColorCobination);
	}
	
	public void RotateColors()
	{
	   // Alternates between the two clips on both the swatch group and the Switch icon, and flips
	   // isRotatedColors to match.
	   if (isRotatedColors)
	   {
		   gameObject.transform.FindChild("colors").FindChild("Group").FindChild("Rotation").GetComponent<Animation>().Play("RotateColors180-360");
		   gameObject.transform.FindChild("colors").FindChild("Group").FindChild("Switch").FindChild("Image").GetComponent<Animation>().Play("RotateColors180-360");

		   isRotatedColors = false;
	   }
	   else
	   {
		   gameObject.transform.FindChild("colors").FindChild("Group").FindChild("Rotation").GetComponent<Animation>().Play("RotateColors0-180");
		   gameObject.transform.FindChild("colors").FindChild("Group").FindChild("Switch").FindChild("Image").GetComponent<Animation>().Play("RotateColors0-180");
		   
		   isRotatedColors = true;
	   }
	}
	
	public void onColorClick()
	{
		if (gameObject.transform.FindChild("Price").gameObject.activeSelf ||
		    gameObject.transform.FindChild("PriceIOS").gameObject.activeSelf)
		{

			foreach (Transform child in base.transform.parent.transform)
			{
				// Siblings named ColorButton are also skipped, because they are expected to have
				// no Buy child.
				if (child.name != "ColorButton" && !child.name.Contains("NATIVE"))
				{
					child.transform.FindChild("Buy").gameObject.SetActive(false);
				}
			}
			
			gameObject.transform.FindChild("Buy").gameObject.SetActive(true);
		}
		else
		{
			materialMenagerScript.ChangeColor(currentColorCobination);
		}
	}
	
	public void DeleteSavedItem()
	{
		// A negative index marks a design kept in PlayerPrefs. It is marked "deleted" under the
		// key userName_index, not removed.
		if(saveItem.indexName < 0)
		{
			PlayerPrefs.SetString(saveItem.userName + "_" + saveItem.indexName, "deleted");
			
			GlobalVariables.listSaveItem.Remove(saveItem);
			
			Destroy(gameObject);
		}
		else
		{
			// For userName U and index 3, the files are SAVED_DESIGNS/U_3.xml and
			// SAVED_DESIGNS/thumbnails/U_3.png. Each is deleted only if it exists, and a missing
			// one is just logged.
			string filepath = Path.Combine(Parser.GetDataPath(), "SAVED_DESIGNS/" + saveItem.userName + "_" + saveItem.indexName.ToString() + ".xml");
			
            Debug.Log(filepath);

			string screenpath = Path.Combine(Parser.GetDataPath(), "SAVED_DESIGNS/thumbnails/" + saveItem.userName + "_" + saveItem.indexName.ToString() + ".png");
		
            Debug.Log(screenpath);
			if(File.Exists(filepath))
			{
				File.Delete(filepath);
			}
			else
			{
				Debug.Log("Ne postoji putanja do xml gde se cuvaju podaci o dizajnu:  " + filepath);
			}

			if(File.Exists(screenpath))
			{
				File.Delete(screenpath);
			}
            else
            {
                Debug.Log("Ne postoji putanja do thumbnaila za sacuvan dizajn:  " + screenpath);
            }

			
			GlobalVariables.listSaveItem.Remove(saveItem);
			
			// Writes out the save list after this item has been removed from it.
			Parser.SaveSaveItems(null);
			
			// Destroy takes effect at the end of the frame, so the button is detached first to
			// leave the parent's children at once.
			this.gameObject.transform.SetParent(null);
			
			Destroy(gameObject);
		}
	}

	public void UnlockAll()
	{
		menuManagerScript.ShowAlert(6);
	}
}
