/*
 * Material settings for one shoe slot: color combination id, texture ids, tiling, shininess and a
 * flag that reverses the color order. SetValues copies one setting into another, Randomize fills
 * price, shininess, combination and tiling from the global lists, and SetProcedularMaterial
 * resolves the combination to colors and writes them and the tiling into a ProceduralMaterial.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SubstanceMaterial : ItemForBuying
{
	public int idOfCombination;
	public int idOfDiffuseTexture;
	public int idOfNormalTexture;
	public string groupName;
	public string materialName;
	public bool oneColor;
	public float shininess;
	public float diffuseTextureTileX;
	public float diffuseTextureTileY;
	public bool reverseColorsComb;

	public SubstanceMaterial()
	{
		reverseColorsComb = false;
	}

	public SubstanceMaterial(string materialName)
	{
		this.materialName = materialName;
	}
	
	public SubstanceMaterial(int id, int price, int diffTexId, int normalTexId)
	{
		this.idOfDiffuseTexture = diffTexId;		
		this.idOfNormalTexture = normalTexId;
		this.id = id;
		this.price = price;
	}

	/// <summary>
	/// Copies every field, including materialName and price, so the target also takes the source's
	/// name.
	/// </summary>
	public void SetValues(SubstanceMaterial sub)
	{
		this.idOfDiffuseTexture = sub.idOfDiffuseTexture;
		this.idOfNormalTexture = sub.idOfNormalTexture;
		this.id = sub.id;
		this.idOfCombination = sub.idOfCombination;
		this.price = sub.price;
		this.groupName = sub.groupName;
		this.materialName = sub.materialName;
		this.oneColor = sub.oneColor;
		this.shininess = sub.shininess;
		this.diffuseTextureTileX = sub.diffuseTextureTileX;
		this.diffuseTextureTileY = sub.diffuseTextureTileY;
		this.reverseColorsComb = sub.reverseColorsComb;
	}


	/// <summary>
	/// Integer Range excludes its maximum, so price falls in 0 to 99 and each tile in 1 to 29,
	/// while shininess may be 0 to 1 inclusive; an empty combination list makes the index 0 and
	/// throws, and texture ids and the reverse flag stay unchanged.
	/// </summary>
	public void Randomize()
	{
		List<int> combinationIds = new List<int>();
		List<int> colorIds = new List<int>(); //from GlobalVariabels.listOfColors
		
		foreach(MaterialColor item in GlobalVariables.listOfColors)
		{ 
			colorIds.Add(item.id);
		}
		
		foreach(MaterialColorCombination item in GlobalVariables.listOfColorCombinations)
		{ 
			combinationIds.Add(item.id);
		}
		
		price = UnityEngine.Random.Range(0,100);
		
		shininess = UnityEngine.Random.Range(0f,1f);
		idOfCombination = combinationIds[UnityEngine.Random.Range(0,combinationIds.Count)];
		List <bool> dublTrip = new List<bool>();
		dublTrip.Add(true);
		dublTrip.Add(false);
		
		diffuseTextureTileX = UnityEngine.Random.Range(1,30);
		diffuseTextureTileY = UnityEngine.Random.Range(1,30);
	}

	public void SetProcedularMaterial(ProceduralMaterial mat, float shadeMaterialColor)
	{
		if(mat != null)
		{
			MaterialColorCombination combination = new MaterialColorCombination();

			// Throws when idOfCombination is not a key of the global combination table.
			combination = GlobalVariables.dicOfColorCombinations[this.idOfCombination];

			List<int> col = new List<int>();

			foreach(int item in combination.colorCobinationIds)
			{
				col.Add(item);
			}

			if(reverseColorsComb)
				col.Reverse();

			List<Color> colors = new List<Color>();
			
			// Each id is resolved by a linear search of the global color list; ids not found are
			// dropped, so colors may be shorter than the combination.
			foreach(int item in col)
			{
				foreach(MaterialColor item2 in GlobalVariables.listOfColors)
				{
					if(item2.id == item)
					{
						colors.Add(item2.color);
					}
				}
			}
			
			// Fills DiffuseColor1, DiffuseColor2 and so on while the property exists; with 2
			// colors and 3 properties, DiffuseColor3 reuses colors[1]. Each channel is multiplied
			// by the shade factor, and the new Color takes an alpha of 1.
			int i = 1;
			if(colors.Count != 0)
			{
				while(mat.HasProceduralProperty("DiffuseColor"+i))
				{
					Color col2;
					if(i-1 <= colors.Count-1)
						col2 = colors[i-1];
					else
						col2 = colors[colors.Count-1];

					Color colorOut = new Color(col2.r * shadeMaterialColor, col2.g * shadeMaterialColor, col2.b * shadeMaterialColor);
					mat.SetProceduralColor("DiffuseColor"+i, colorOut);
					
					i++;
				}
			}

			GameObject.Find("UiCanvasMainMenu").GetComponent<MenuManager>().SetColorsToButtons(mat.name, colors);

			// A shininess of -1 leaves the material's own value.
			if(this.shininess != -1)
				mat.SetFloat("_Shininess", this.shininess);
			
			mat.mainTextureScale = new Vector2(this.diffuseTextureTileX, this.diffuseTextureTileY) ;
			
			mat.SetTextureScale("_BumpMap", new Vector2(this.diffuseTextureTileX, this.diffuseTextureTileY));
	
			// Regenerates the procedural textures right away so the new colors show without
			// waiting.
			mat.RebuildTexturesImmediately();
			
		}
	}
}
