/*
 * Holds static state shared across scenes: the shoe being edited, the loaded shoe parts, colors,
 * materials and accessories as lists with id-keyed dictionaries, plus unlock flags and timing
 * values.
 */
using System;
using System.Collections.Generic;

public static class GlobalVariables {

	public static Shoe currentShoe;

	public static Dictionary<string, List<FrontShoe>> dicFrontShoes;
	public static Dictionary<string, List<BackShoe>> dicBackShoes;
	public static List<FrontSole> listFrontSoles;
	public static List<BackSole> listBackSoles;
	public static List<FrontSole> listTypeOfPlatform;

	public static List<MaterialColor> listOfColors;
	public static Dictionary<int, MaterialColor> dicOfColors;
	public static List<MaterialColorCombination> listOfColorCombinations;
	public static Dictionary<int, MaterialColorCombination> dicOfColorCombinations;

	public static List<SubstanceMaterial> listOfAllMaterials;
	public static List<SubstanceMaterial> listOfMaterialsForOtherParts;
	public static List<SubstanceMaterial> listOfMaterialsForMetal;
	public static List<SubstanceMaterial> listOfMaterialsForSole;
	public static Dictionary<int, SubstanceMaterial> dicOfAllMaterials;

	public static List<Accessories> listOfRibbons;
	public static List<Accessories> listOfRhinestones;

	public static List<SaveItem> listSaveItem;

	public static bool disableGUI;
	public static bool unlockAll;
	public static bool unlockAll4Ever;
	public static int id;

	public static int stepForNativeAds = 5;
	/// <summary>
	/// Seconds added to the last daily reward time to get the next due time; 86400 is one day.
	/// </summary>
	public static int durationMultiPlicator = 86400;

	public static string[] arrDownloadInstall = new string[0];

	static string dateFromServer;

	public static string serverDateTime {
		// Falls back to the local clock as a string until a server time is set, so parsers see the
		// local culture's format.
		get { return dateFromServer ?? DateTime.Now.ToString (); }
		set { dateFromServer = value; }
	}
}
