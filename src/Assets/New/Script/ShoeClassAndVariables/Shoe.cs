/*
 * Holds the shoe being designed: four part selections, accessory objects, eight named material
 * slots and references to spawned copies of the models. Material data comes in through
 * SetMaterial, which copies into the slot matching the material's name, and goes out either
 * through SetMaterialWinAndroid, which sets plain shader properties and textures loaded from
 * Resources, or through SetValuesOnProcedularMat, which delegates to the slot's SubstanceMaterial.
 * CopyRefsToLeftRight clones the original models and accessories under left and right anchors and
 * mirrors the left copy root; DeleteRefToRightLeft destroys those clones and restores the scale.
 * ShowReferentOfOriginalModels switches visibility between the originals and the copies.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shoe
{
	public FrontShoe frontShoe;
	public BackShoe backShoe;
	public FrontSole frontSole;
	public BackSole backSole;
	/// <summary>
	/// Keys are accessory objects whose first child holds the visible mesh, which is what the copy
	/// and show methods use; the string values are not read in this class.
	/// </summary>
	public Dictionary<GameObject,string> accessories;
	public List<Accessories> listOfAccessories;
	public string typeOfShoes;
	public string heightOfHeels;
	/// <summary>
	/// Each slot is created with its own materialName, the same strings the switches below test;
	/// SetValues later overwrites that name with the source's, so after SetMaterial gets "Sole" the
	/// outline slot also carries the name "Sole".
	/// </summary>
	public SubstanceMaterial accessoryValues = new SubstanceMaterial("Accessory");
	public SubstanceMaterial heelValues = new SubstanceMaterial("Heel");
	public SubstanceMaterial insideValues = new SubstanceMaterial("Inside");
	public SubstanceMaterial inSoleValues = new SubstanceMaterial("InSole");
	public SubstanceMaterial metalValues = new SubstanceMaterial("Metal");
	public SubstanceMaterial outlineValues = new SubstanceMaterial("Outline");
	public SubstanceMaterial outsideValues = new SubstanceMaterial("Outside");
	public SubstanceMaterial soleValues = new SubstanceMaterial("Sole");
	public string currentMaterialName;
	public bool hasAccessoryMat;
	/// <summary>
	/// A set, so registering the same model twice keeps a single entry and removing an absent one
	/// does nothing.
	/// </summary>
	public HashSet <GameObject> refToOriginalModels;
	/// <summary>
	/// Clone lists filled only by CopyRefsToLeftRight and emptied by DeleteRefToRightLeft; an empty
	/// list is what lets the next copy run.
	/// </summary>
	public List <GameObject> refToLeftShoeModels;
	public List <GameObject> refToRightShoeModels;
	public List <GameObject> refToLeftShoeAccess;
	public List <GameObject> refToRightShoeAccess;
	/// <summary>
	/// True while the shadow clones exist and ShoesLeftCopy is mirrored; it stops
	/// CopyRefsToLeftRight from making them twice and tells DeleteRefToRightLeft to undo the scale.
	/// </summary>
	bool scaleZ;



	/// <summary>
	/// Both constructors create every collection empty, so the copy, show and delete methods can
	/// iterate without null checks; only this one sets the four parts.
	/// </summary>
	public Shoe(FrontShoe fShoe, BackShoe bShoe, FrontSole fSole, BackSole bSole)
	{
		frontShoe = fShoe;
		backShoe = bShoe;
		frontSole = fSole;
		backSole = bSole;
		accessories = new Dictionary<GameObject, string>();
		listOfAccessories = new List <Accessories>();
		refToOriginalModels = new HashSet<GameObject>();
		refToLeftShoeModels = new List<GameObject>();
		refToRightShoeModels = new List<GameObject>();
		refToLeftShoeAccess = new List<GameObject>();
		refToRightShoeAccess = new List<GameObject>();
		scaleZ= false;
	}
	
	public Shoe()
	{
		accessories = new Dictionary<GameObject, string>();
		listOfAccessories = new List <Accessories>();
		refToOriginalModels = new HashSet<GameObject>();
		refToLeftShoeModels = new List<GameObject>();
		refToRightShoeModels = new List<GameObject>();
		refToLeftShoeAccess = new List<GameObject>();
		refToRightShoeAccess = new List<GameObject>();
		scaleZ= false;
	}
	
	
	/// <summary>
	/// Clears only the four part selections; materials, accessories and model references stay as
	/// they are.
	/// </summary>
	public void ResetSelection()
	{
		backShoe = null;
		frontShoe = null;
		frontSole = null;
		backSole = null;
	}

	/// <summary>
	/// Picks the slot by mat.materialName and copies every field into it; unknown names are
	/// ignored, and "Sole" is copied into both the sole and outline slots so they hold the same
	/// settings.
	/// </summary>
	public void SetMaterial(SubstanceMaterial mat)
	{
		switch(mat.materialName)
		{
		case "Inside":
			this.insideValues.SetValues(mat);
			break;
		case "Heel":
			this.heelValues.SetValues(mat);
			break;
		case "Accessory":
			this.accessoryValues.SetValues(mat);
			break;
		case "Metal":
			this.metalValues.SetValues(mat);
			break;
		case "Outside":
			this.outsideValues.SetValues(mat);
			break;
		case "Sole":
			this.soleValues.SetValues(mat);
			this.outlineValues.SetValues(mat);
			break;
		case "InSole":
			this.inSoleValues.SetValues(mat);
			break;
		}
	}

	/// <summary>
	/// Reads the slot named by materialName, takes the first two color ids of its combination from
	/// GlobalVariables.dicOfColorCombinations and resolves them through
	/// GlobalVariables.dicOfColors; the combination needs at least two ids and both ids must be
	/// keys, otherwise the lookup throws. An unknown materialName leaves colorsComb empty, and the
	/// later colorsComb[0] access then throws.
	/// </summary>
	public void SetMaterialWinAndroid(Material material, string materialName)
	{
		int id = -1;
		int textureDiffId = -1;
		int textureNormalId = -1;
		List<Color> colorsComb = new List<Color>();
		bool reverse = false;
		Color colorOptions = Color.white;

		switch(materialName)
		{
		case "Inside":
			id = this.insideValues.id;
			textureDiffId = this.insideValues.idOfDiffuseTexture;
			textureNormalId = this.insideValues.idOfNormalTexture;
			reverse = this.insideValues.reverseColorsComb;
			colorsComb.Add(GlobalVariables.dicOfColors[GlobalVariables.dicOfColorCombinations[this.insideValues.idOfCombination].colorCobinationIds[0]].color);
			colorsComb.Add(GlobalVariables.dicOfColors[GlobalVariables.dicOfColorCombinations[this.insideValues.idOfCombination].colorCobinationIds[1]].color);
			break;
		case "Heel":
			id = this.heelValues.id;
			textureDiffId = this.heelValues.idOfDiffuseTexture;
			textureNormalId =  this.heelValues.idOfNormalTexture;
			reverse = this.heelValues.reverseColorsComb;
			colorsComb.Add(GlobalVariables.dicOfColors[GlobalVariables.dicOfColorCombinations[this.heelValues.idOfCombination].colorCobinationIds[0]].color);
			colorsComb.Add(GlobalVariables.dicOfColors[GlobalVariables.dicOfColorCombinations[this.heelValues.idOfCombination].colorCobinationIds[1]].color);
			break;
		case "Accessory":
			id = this.accessoryValues.id;
			textureDiffId = this.accessoryValues.idOfDiffuseTexture;
			textureNormalId = this.accessoryValues.idOfNormalTexture;
			reverse = this.accessoryValues.reverseColorsComb;
			colorsComb.Add(GlobalVariables.dicOfColors[GlobalVariables.dicOfColorCombinations[this.accessoryValues.idOfCombination].colorCobinationIds[0]].color);
			colorsComb.Add(GlobalVariables.dicOfColors[GlobalVariables.dicOfColorCombinations[this.accessoryValues.idOfCombination].colorCobinationIds[1]].color);
			break;
		case "Metal":
			id = this.metalValues.id;
			textureDiffId = this.metalValues.idOfDiffuseTexture;
			textureNormalId = this.metalValues.idOfNormalTexture;
			reverse = this.metalValues.reverseColorsComb;
			colorsComb.Add(GlobalVariables.dicOfColors[GlobalVariables.dicOfColorCombinations[this.metalValues.idOfCombination].colorCobinationIds[0]].color);
			colorsComb.Add(GlobalVariables.dicOfColors[GlobalVariables.dicOfColorCombinations[this.metalValues.idOfCombination].colorCobinationIds[1]].color);
			break;
		case "Outside":
			id = this.outsideValues.id;
			textureDiffId = this.outsideValues.idOfDiffuseTexture;
			textureNormalId =  this.outsideValues.idOfNormalTexture;
			reverse = this.outsideValues.reverseColorsComb;
			colorsComb.Add(GlobalVariables.dicOfColors[GlobalVariables.dicOfColorCombinations[this.outsideValues.idOfCombination].colorCobinationIds[0]].color);
			colorsComb.Add(GlobalVariables.dicOfColors[GlobalVariables.dicOfColorCombinations[this.outsideValues.idOfCombination].colorCobinationIds[1]].color);
			break;
		case "Sole":
			id =  this.soleValues.id;
			textureDiffId = this.soleValues.idOfDiffuseTexture;
			textureNormalId = this.soleValues.idOfNormalTexture;
			reverse = this.soleValues.reverseColorsComb;
			colorsComb.Add(GlobalVariables.dicOfColors[GlobalVariables.dicOfColorCombinations[this.soleValues.idOfCombination].colorCobinationIds[0]].color);
			colorsComb.Add(GlobalVariables.dicOfColors[GlobalVariables.dicOfColorCombinations[this.soleValues.idOfCombination].colorCobinationIds[1]].color);
			break;
		case "Outline":
			id = this.outlineValues.id;
			textureDiffId = this.outlineValues.idOfDiffuseTexture;
			textureNormalId = this.outlineValues.idOfNormalTexture;
			reverse = this.outlineValues.reverseColorsComb;
			colorsComb.Add(GlobalVariables.dicOfColors[GlobalVariables.dicOfColorCombinations[this.outlineValues.idOfCombination].colorCobinationIds[0]].color);
			colorsComb.Add(GlobalVariables.dicOfColors[GlobalVariables.dicOfColorCombinations[this.outlineValues.idOfCombination].colorCobinationIds[1]].color);
			break;
		case "InSole":
			id = this.inSoleValues.id;
			textureDiffId = this.inSoleValues.idOfDiffuseTexture;
			textureNormalId = this.inSoleValues.idOfNormalTexture;
			reverse = this.inSoleValues.reverseColorsComb;
			colorsComb.Add(GlobalVariables.dicOfColors[GlobalVariables.dicOfColorCombinations[this.inSoleValues.idOfCombination].colorCobinationIds[0]].color);
			colorsComb.Add(GlobalVariables.dicOfColors[GlobalVariables.dicOfColorCombinations[this.inSoleValues.idOfCombination].colorCobinationIds[1]].color);
			break;
		}

		// Swaps which color goes to which channel: with combination ids [3, 7], _Color1 normally
		// gets color 3, and with reverse set it gets color 7.
		if(reverse == true)
			colorsComb.Reverse();

		Debug.Log("idOfDiffuseTexture   "+textureDiffId);
		Debug.Log("idOfNormalTexture   "+textureNormalId);
		
		
		// Texture ids are appended to a fixed Resources path, so diffuse id 4 loads
		// "Textures/thumb_diffuse_4"; the as cast gives null when the asset is missing or not a
		// Texture2D, and that null is then set on the material.
		Texture2D diffTex = Resources.Load("Textures/thumb_diffuse_"+textureDiffId) as Texture2D;
		Texture2D normTex = Resources.Load("Textures/thumb_normal_"+textureNormalId) as Texture2D;
		
		material.SetTexture("_Diffuse", diffTex);
		material.SetTexture("_Normal", normTex);

		// The diffuse tiling is applied to both diffuse and normal maps so the two stay aligned on
		// the surface.
		float x = ReturnMaterial(materialName).diffuseTextureTileX;
		float y = ReturnMaterial(materialName).diffuseTextureTileY;

		material.SetTextureScale("_Diffuse", new Vector2(x,y));
		material.SetTextureScale("_Normal", new Vector2(x,y));
		material.SetColor("_Color1", colorsComb[0]);
		material.SetColor("_Color2", colorsComb[1]);
		material.SetFloat("_Shininess", ReturnMaterial(materialName).shininess);

		// Requires a scene object named UiCanvasMainMenu with a MenuManager; it receives the
		// colors after any reversal, in the order the shader got them.
		GameObject.Find("UiCanvasMainMenu").GetComponent<MenuManager>().SetColorsToButtons(materialName, colorsComb);
		
	}

	/// <summary>
	/// Returns the live slot object, not a copy, so changes to the result change this shoe; an
	/// unknown name returns a new SubstanceMaterial with default values that belongs to no slot.
	/// </summary>
	public SubstanceMaterial ReturnMaterial(string name)
	{
		SubstanceMaterial mat = new SubstanceMaterial();

		switch(name)
		{
		case "Inside":
			mat = this.insideValues;
			break;
		case "Heel":
			mat = this.heelValues;
			break;
		case "Accessory":
			mat = this.accessoryValues;
			break;
		case "Metal":
			mat = this.metalValues;
			break;
		case "Outside":
			mat = this.outsideValues;
			break;
		case "Sole":
			mat = this.soleValues;
			break;
		case "InSole":
			mat = this.inSoleValues;
			break;
		case "Outline":
			mat = this.outlineValues;
			break;
		}

		return mat;
	}

	/// <summary>
	/// Each case hands the ProceduralMaterial to a slot with a shade factor; unknown names do
	/// nothing.
	/// </summary>
	public void SetValuesOnProcedularMat(ProceduralMaterial mat, string materialName)
	{
		switch(materialName)
		{
		case "Inside":
			this.insideValues.SetProcedularMaterial(mat, 1f);
			break;
		case "Heel":
			this.heelValues.SetProcedularMaterial(mat, 1f);
			break;
		case "Accessory":
			this.accessoryValues.SetProcedularMaterial(mat, 1f);
			break;
		case "Metal":
			this.metalValues.SetProcedularMaterial(mat, 1f);
			break;
		case "Outside":
			this.outsideValues.SetProcedularMaterial(mat, 1f);
			break;
		case "Sole":
			this.soleValues.SetProcedularMaterial(mat, 1f);
			break;
		case "Outline":
			// The outline is drawn from the sole slot at 0.8, which scales each color channel to
			// 80 percent, so the outline is a darker version of the sole colors; outlineValues is
			// not read here.
			this.soleValues.SetProcedularMaterial(mat, 0.8f);
			break;
		case "InSole":
			this.inSoleValues.SetProcedularMaterial(mat, 1f);
			break;
		}
	}

	/// <summary>
	/// Originals registered here are the ones cloned by CopyRefsToLeftRight and shown or hidden by
	/// ShowReferentOfOriginalModels.
	/// </summary>
	public void SetModelRef (GameObject refModel)
	{
		refToOriginalModels.Add(refModel); 
	}
	
	public void RemoveModelRef (GameObject refModel)
	{
		refToOriginalModels.Remove(refModel); 
	}
	
	/// <summary>
	/// The count checks make repeated calls harmless: models and accessories are each cloned only
	/// while their left list is empty, which lasts until DeleteRefToRightLeft clears the lists.
	/// </summary>
	public void CopyRefsToLeftRight()
	{
		Transform shoes = GameObject.Find("Shoes").transform;
		if(this.refToLeftShoeModels.Count == 0)
		{
			foreach(GameObject item in this.refToOriginalModels)
			{
				Transform shoesPos = GameObject.Find("Shoes").transform;
				Transform leftShoesPos = GameObject.Find("ShoeLeft").transform;
				// Moves the ShoeLeft anchor to the local position of Shoes before each clone is
				// placed on it.
				leftShoesPos.localPosition = new Vector3(shoesPos.localPosition.x, shoesPos.localPosition.y, shoesPos.localPosition.z);
				
				// Components on the clone are queued for removal with Destroy, which takes effect
				// at the end of the frame, so they still exist while this method runs.
				GameObject temp = UnityEngine.Object.Instantiate(item);
				UnityEngine.Object.Destroy(temp.GetComponent<MeshCollider>());		
				UnityEngine.Object.Destroy(temp.GetComponent<Animation>());	
				UnityEngine.Object.Destroy(temp.GetComponent<ScrollBarDisableRotOfModel>());	
				// Instantiate names a clone with a "(Clone)" suffix; resetting the name keeps it
				// equal to the original's.
				temp.name = item.name;
				// World position and rotation are set before parenting, and assigning
				// transform.parent keeps the world pose, so the clone stays exactly on the anchor.
				temp.transform.position = leftShoesPos.position;
				temp.transform.rotation = leftShoesPos.rotation;
				
				temp.transform.parent = leftShoesPos;
				
				this.refToLeftShoeModels.Add(temp);

				Transform rightShoesPos = GameObject.Find("ShoeRight").transform;
				// Same placement as the left copy, but under the ShoeRight anchor.
				rightShoesPos.localPosition = new Vector3(shoesPos.localPosition.x, shoesPos.localPosition.y, shoesPos.localPosition.z);
				
				GameObject tempRight = UnityEngine.Object.Instantiate(item);
				UnityEngine.Object.Destroy(tempRight.GetComponent<MeshCollider>());
				UnityEngine.Object.Destroy(tempRight.GetComponent<Animation>());	
				UnityEngine.Object.Destroy(tempRight.GetComponent<ScrollBarDisableRotOfModel>());	
				tempRight.name = item.name;
				tempRight.transform.position = rightShoesPos.position;
				tempRight.transform.rotation = rightShoesPos.rotation;
				
				tempRight.transform.parent = rightShoesPos;	
				
				this.refToRightShoeModels.Add(tempRight);
			}
		}

		if(this.refToLeftShoeAccess.Count == 0)
		{
			// Accessory keys are read from GlobalVariables.currentShoe rather than from this
			// object's dictionary, and copied into a list first.
			List<GameObject> accessories = new List<GameObject>(GlobalVariables.currentShoe.accessories.Keys);
			foreach(GameObject item in accessories)
			{
				Transform leftAccesPos = GameObject.Find("AccessLeft").transform;
				// The accessory anchor is placed at x and z zero with the world height of Shoes.
				leftAccesPos.localPosition = new Vector3(0f,shoes.position.y,0f);
				
				// Only the first child, the visible mesh, is cloned; its local transform is set
				// after parenting from the accessory's own local values, so it sits relative to
				// the anchor as the accessory sat relative to its parent.
				GameObject temp = UnityEngine.Object.Instantiate(item.transform.GetChild(0).gameObject);
				UnityEngine.Object.Destroy(temp.transform.GetComponent<MeshCollider>());
				UnityEngine.Object.Destroy(temp.transform.GetComponent<Animation>());
				temp.name = item.name;
				temp.transform.parent = leftAccesPos;
				temp.transform.localPosition = item.transform.localPosition;
				temp.transform.localRotation = item.transform.localRotation;
				temp.transform.localScale = item.transform.localScale;
				
				this.refToLeftShoeAccess.Add(temp);
				
				
				// Same cloning as the left accessory, placed under the AccessRight anchor.
				Transform rightAccesPos = GameObject.Find("AccessRight").transform;
				rightAccesPos.localPosition = new Vector3(0f,shoes.position.y,0f);
				
				GameObject tempRight = UnityEngine.Object.Instantiate(item.transform.GetChild(0).gameObject);
				UnityEngine.Object.Destroy(tempRight.transform.GetComponent<MeshCollider>());
				UnityEngine.Object.Destroy(tempRight.transform.GetComponent<Animation>());
				tempRight.name = item.name;
				tempRight.transform.parent = rightAccesPos;
				tempRight.transform.localPosition = item.transform.localPosition;
				tempRight.transform.localRotation = item.transform.localRotation;
				tempRight.transform.localScale = item.transform.localScale;
				
				this.refToRightShoeAccess.Add(tempRight);
			}		
		}

		// Runs once per copy cycle: a clone of Shadow is parented under each copy root with the
		// original's local transform, the original Shadow renderer is hidden and both clones are
		// shown.
		if(!scaleZ)
		{
		
			GameObject shadow = GameObject.Find("Shadow").gameObject;
			Transform leftShadow = GameObject.Find("ShoesLeftCopy").transform;
			GameObject shadowleft = UnityEngine.Object.Instantiate(shadow);
			shadowleft.name = "ShadowLeft";
			shadowleft.transform.parent = leftShadow;
			shadowleft.transform.localScale = shadow.transform.localScale;
			shadowleft.transform.localPosition = shadow.transform.localPosition;
			shadowleft.transform.localRotation = shadow.transform.localRotation;



			Transform rightShadow = GameObject.Find("ShoesRightCopy").transform;
			GameObject shadowRight = UnityEngine.Object.Instantiate(shadow);
			shadowRight.name = "ShadowRight";
			shadowRight.transform.parent = rightShadow;
			shadowRight.transform.localScale = shadow.transform.localScale;
			shadowRight.transform.localPosition = shadow.transform.localPosition;
			shadowRight.transform.localRotation = shadow.transform.localRotation;

			shadow.GetComponent<Renderer>().enabled = false;
			shadowRight.GetComponent<Renderer>().enabled = true;
			shadowleft.GetComponent<Renderer>().enabled = true;
			
			
			// A z scale of -1 mirrors everything under ShoesLeftCopy, including the left shadow
			// clone.
			GameObject.Find("ShoesLeftCopy").transform.localScale = new Vector3(1f,1f,-1f);
			scaleZ = true;
		}		
	}

	/// <summary>
	/// Toggles only the MeshRenderer, so objects stay active and keep their other components; a
	/// null list is skipped, but every item must have a MeshRenderer.
	/// </summary>
	public void ShowRefModels(List<GameObject> listOfModels, bool show)
	{
		if(listOfModels != null)
		{
			foreach(GameObject item in listOfModels)
			{
				item.transform.GetComponent<MeshRenderer>().enabled = show;
			}
		}
	}
	
	/// <summary>
	/// Destroys all four clone lists and clears them so the next CopyRefsToLeftRight rebuilds them,
	/// puts ShoesLeftCopy back to scale (1, 1, 1), and removes the shadow clones found by their
	/// names.
	/// </summary>
	public void DeleteRefToRightLeft()
	{
		DeleteRefModels(refToLeftShoeModels);
		DeleteRefModels(refToRightShoeModels);
		
		DeleteRefModels( refToLeftShoeAccess);
		DeleteRefModels(refToRightShoeAccess);

		refToLeftShoeAccess.Clear();
		refToRightShoeAccess.Clear();
		refToLeftShoeModels.Clear();
		refToRightShoeModels.Clear();	
		if(scaleZ)
		{
			GameObject.Find("ShoesLeftCopy").transform.localScale = new Vector3(1f,1f,1f);
			scaleZ = false;		
		}

		UnityEngine.Object.Destroy(GameObject.Find("ShadowRight"));
		UnityEngine.Object.Destroy(GameObject.Find("ShadowLeft"));
	}
	
	/// <summary>
	/// Destroys the objects but leaves the list entries in place; the caller must clear the list,
	/// as DeleteRefToRightLeft does.
	/// </summary>
	public void DeleteRefModels(List<GameObject> list)
	{
		if(list != null && list.Count !=0)
		{
			foreach(GameObject item in list)
			{
				UnityEngine.Object.Destroy(item);
			}
		}
	}
	
	/// <summary>
	/// With show true the originals, meaning the first child of each accessory and each registered
	/// model, are made visible and every left and right copy is hidden; with show false it is the
	/// other way round.
	/// </summary>
	public void ShowReferentOfOriginalModels(bool show)
	{
		List<GameObject> accessories = new List<GameObject>();
		List<GameObject> acc = new List<GameObject>(this.accessories.Keys);
		foreach(GameObject item in acc)
		{
			accessories.Add(item.transform.GetChild(0).gameObject);
		}
		ShowRefModels(accessories, show);

		List <GameObject>mod = new List<GameObject>(this.refToOriginalModels);
		
		ShowRefModels(mod, show);	

		ShowLeftRightShoe(!show);	
	}
	
	public void ShowLeftRightShoe(bool show)
	{
		ShowRefModels(this.refToLeftShoeModels, show);
		ShowRefModels(this.refToRightShoeModels, show);
		ShowRefModels(this.refToRightShoeAccess, show);
		ShowRefModels(this.refToLeftShoeAccess, show);
	}
}
