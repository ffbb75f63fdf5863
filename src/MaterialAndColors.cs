/*
 * Declares two serializable structs that pair main and specular colors with a material, given as
 * an object or a name.
 */
using UnityEngine;



using System;

[Serializable]
public struct MaterialAndColors
{
	public Material material;
	public Color mainColor;
	public Color specularColor;
}

[Serializable]
public struct MaterialNameAndColors
{
	public string material;
	public Color mainColor;
	public Color specularColor;
}
