/*
 * Keeps the player's money, user name and purchased item ids in static fields mirrored to
 * PlayerPrefs. SetPlayer must run first: it binds the money label, seeds a guest with 1000 on
 * first start or loads saved values, then fills the four id lists. Each list is stored under
 * "<user>_acc", "_mod", "_mat" or "_col" as underscore-joined ids, e.g. "3_7_12". BuyItem appends
 * to that string, saves, and has ReturnFromPlayerPrefs re-parse it, while SetArraysToPlayerPrefs
 * writes the lists back. Money changes go through SetMyMoney, which saves and refreshes the label.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public static class SaveMenager {
	public static bool isInPhotoMode;
	public static int myMoney;
	public static string myUser;
	public static List<int> purchasedAccessories;
	public static List<int> purchasedModels;
	public static List<int> purchasedColors;
	public static List<int> purchasedMaterials;

	public static string purchasedAccessoriesStr;
	public static string purchasedModelsStr;
	public static string purchasedColorsStr;
	public static string purchasedMaterialsStr;

	public static string myDataUpdateAt;
	public static GameObject moneyText;
	public static bool updated=false;
	public static int isFirstStart=0;

	public static void SetPlayer(){
		moneyText= GameObject.Find("UiCanvasMainMenu").transform.FindChild("Panel").FindChild("Panel1").FindChild("HolderMoneyAndroid").FindChild("Image").FindChild("Text").gameObject;
		// Shows whatever myMoney holds before loading; SetMyMoney at the end replaces it with the
		// loaded or seeded value.
		moneyText.GetComponent<Text>().text= myMoney.ToString();
		isFirstStart = PlayerPrefs.GetInt("isFirstStartPlayer");
		// GetInt returns 0 for a missing key, so a fresh install takes this branch.
		if(isFirstStart==  0){
			myMoney = 1000;
			myUser = "guest";
			PlayerPrefs.SetInt("isFirstStartPlayer",1);
			PlayerPrefs.SetString("user",myUser);
			PlayerPrefs.SetInt("dailyRewadsLevel",1);
			// Clears any lists stored under the guest name so the new guest starts with nothing
			// purchased.
			PlayerPrefs.DeleteKey(myUser+"_acc");
			PlayerPrefs.DeleteKey(myUser+"_mat");
			PlayerPrefs.DeleteKey(myUser+"_mod");
			PlayerPrefs.DeleteKey(myUser+"_col");
			PlayerPrefs.Save();
		}else{
			
			myMoney = PlayerPrefs.GetInt("myMoney");
			myUser = PlayerPrefs.GetString("user");
		}
		GetPurchasedItems() ;
		SetMyMoney();	
		updated=true;
	}
	public static void GetPurchasedItems(){
		purchasedAccessories = new List<int>();
		purchasedModels = new List<int>();
		purchasedMaterials = new List<int>();
		purchasedColors = new List<int>();
		// unlockAll4Ever is device-wide, while unlockAll also honours a per-user key; either
		// string must be exactly "true".
		GlobalVariables.unlockAll4Ever = PlayerPrefs.GetString("UnlockAll") == "true";
		GlobalVariables.unlockAll = GlobalVariables.unlockAll4Ever || PlayerPrefs.GetString(myUser+"_UnlockAll") == "true";
			
		string[] arrText;
		if(PlayerPrefs.HasKey(myUser+"_acc")){
			string helpArr = PlayerPrefs.GetString(myUser+"_acc");
			if(helpArr!= string.Empty){
				// int.Parse throws FormatException on any token that is not a number, so a string
				// like "3__4" stops loading at the empty token.
				arrText= helpArr.Split('_');
				foreach(string txt in arrText){
					purchasedAccessories.Add(int.Parse(txt));
				}
			}
		}
		
		if(PlayerPrefs.HasKey(myUser+"_mod")){
			string helpArr = PlayerPrefs.GetString(myUser+"_mod");
			if(helpArr!= string.Empty){
				arrText= helpArr.Split('_');
				foreach(string txt in arrText){
					purchasedModels.Add(int.Parse(txt));
				}
			}
			
		}
		
		if(PlayerPrefs.HasKey(myUser+"_mat")){
			string helpArr = PlayerPrefs.GetString(myUser+"_mat");
			if(helpArr!= string.Empty){
				arrText= helpArr.Split('_');
				foreach(string txt in arrText){
					purchasedMaterials.Add(int.Parse(txt));
				}
			}
			
		}
		
		if(PlayerPrefs.HasKey(myUser+"_col")){
			string helpArr = PlayerPrefs.GetString(myUser+"_col");
			if(helpArr != string.Empty){
				arrText= helpArr.Split('_');
				foreach(string txt in arrText){
					purchasedColors.Add(int.Parse(txt));
				}
			}
			
		}
		
		
	}

	public static void DeletePurchedItems(){
		// Wipes every key, including the first-start flag and saved money, so the next SetPlayer
		// seeds a fresh guest. The lists must already exist, or Clear throws.
		PlayerPrefs.DeleteAll();
		purchasedColors.Clear();
		purchasedMaterials.Clear();
		purchasedAccessories.Clear();
		purchasedModels.Clear();
	}

	public static void SetMyMoney(){
		PlayerPrefs.SetInt("myMoney",myMoney);
		PlayerPrefs.Save();
		moneyText.GetComponent<Text>().text= myMoney.ToString();
	}

	public static void AddMoney(int pare){
		myMoney +=pare;
		SetMyMoney();	
	}
	public static void SpentMoney(int pare){
		myMoney -=pare;
		SetMyMoney();	
	}

	public static bool isEnoughMoney(int pare){
		// Equal money and price passes: 1000 minus 1000 is 0, which is not below zero.
		if(myMoney - pare < 0){
			return false;
		}else{
			return true;
		}
	}

	public static void ReturnFromPlayerPrefs(){
		purchasedAccessoriesStr= PlayerPrefs.GetString(myUser+"_acc");
		purchasedModelsStr=PlayerPrefs.GetString(myUser+"_mod");
		purchasedColorsStr=PlayerPrefs.GetString(myUser+"_col");
		purchasedMaterialsStr= PlayerPrefs.GetString(myUser+"_mat");
		Debug.Log("ACC____: "+ purchasedAccessoriesStr);
		Debug.Log("MOD____: "+purchasedModelsStr);
		Debug.Log("COL____: "+purchasedColorsStr);
		Debug.Log("MAT____: "+purchasedMaterialsStr);
		
	
		// A non-empty string refills the existing list in place. An empty or missing key swaps in
		// a new list instance, so references taken earlier keep their previous contents.
		if(purchasedAccessoriesStr != string.Empty){
			purchasedAccessories.Clear();
			string[] arrayOfStr = purchasedAccessoriesStr.Split('_');
			foreach(string temp in arrayOfStr){
				purchasedAccessories.Add(int.Parse(temp));
			}
		}else{
			purchasedAccessories = new List<int>();
		}
		
		if(purchasedModelsStr != string.Empty){
			purchasedModels.Clear();
			string[] arrayOfStr = purchasedModelsStr.Split('_');
			foreach(string temp in arrayOfStr){
				purchasedModels.Add(int.Parse(temp));
			}
		}else{
			purchasedModels = new List<int>();
		}

		if(purchasedColorsStr != string.Empty){
			purchasedColors.Clear();
			string[] arrayOfStr = purchasedColorsStr.Split('_');
			foreach(string temp in arrayOfStr){
				purchasedColors.Add(int.Parse(temp));
			}
		}else{
			purchasedColors = new List<int>();
		}

		if(purchasedMaterialsStr != string.Empty){
			purchasedMaterials.Clear();
			string[] arrayOfStr = purchasedMaterialsStr.Split('_');
			foreach(string temp in arrayOfStr){
				purchasedMaterials.Add(int.Parse(temp));
			}
		}else{
			purchasedMaterials = new List<int>();
		}
			
	}

	public static void SetArraysToPlayerPrefs(){
		string toSave = string.Empty;
		int counter=0;
		foreach(int temp in purchasedAccessories){
			// counter only marks the first id, so separators go between ids: [3,7] becomes "3_7"
			// and an empty list becomes "". Nothing here calls PlayerPrefs.Save.
			if(counter==0){
				toSave+=temp;
				counter++;
			}else{	
				toSave =toSave+"_"+temp;
			}
		}
		PlayerPrefs.SetString(myUser+"_acc",toSave);
		counter=0;
		toSave=string.Empty;
		foreach(int temp in purchasedColors){
			if(counter==0){
				toSave+=temp;
				counter++;
			}else{	
				toSave =toSave+"_"+temp;
			}
		}
		PlayerPrefs.SetString(myUser+"_col",toSave);

		counter=0;
		toSave=string.Empty;
		foreach(int temp in purchasedMaterials){
			if(counter==0){
				toSave+=temp;
				counter++;
			}else{	
				toSave =toSave+"_"+temp;
			}
		}
		PlayerPrefs.SetString(myUser+"_mat",toSave);
		
		counter=0;
		toSave=string.Empty;
		foreach(int temp in purchasedModels){
			if(counter==0){
				toSave+=temp;
				counter++;
			}else{	
				toSave =toSave+"_"+temp;
			}
		}
		PlayerPrefs.SetString(myUser+"_mod",toSave);
	}

	public static void PrintArraysOfPurchedItems(){
		// Log lines keep a trailing separator, e.g. "col_3_7_".
		string txt= "col_";
		foreach(int colId in purchasedColors){
			txt =txt+ colId+"_";
		}
		Debug.Log(txt);
		
		 txt= "mod_";
		foreach(int modId in purchasedModels){
			txt =txt+ modId+"_";
		}
		Debug.Log(txt);
	
		 txt= "mat_";
		foreach(int matId in purchasedMaterials){
			txt =txt+ matId+"_";
		}
		Debug.Log(txt);

		txt= "acc_";
		foreach(int accId in purchasedAccessories){
			txt =txt+ accId+"_";
		}
		Debug.Log(txt);
	}

	public static bool BuyItem(int idOfItem, int priceOfItem, string typeOfItem){
		updated = false;
		// Money is deducted and saved before the id is recorded, and buying the same id twice
		// appends it again.
		if(isEnoughMoney(priceOfItem)){
			SpentMoney(priceOfItem);		
			
			// typeOfItem becomes the key suffix, so only "acc", "mod", "mat" and "col" land in the
			// lists that ReturnFromPlayerPrefs reloads.
			if(PlayerPrefs.HasKey(myUser+"_"+typeOfItem)){
				string tempSt = PlayerPrefs.GetString(myUser+"_"+typeOfItem);
				if(tempSt != string.Empty){
					tempSt = tempSt+"_"+idOfItem.ToString();
				}else{
					tempSt+=idOfItem.ToString();
				}
				PlayerPrefs.SetString(myUser+"_"+typeOfItem,tempSt);
				Debug.Log(myUser+"_"+typeOfItem+":   "+tempSt);
				
			}else{
				PlayerPrefs.SetString(myUser+"_"+typeOfItem,idOfItem.ToString());	
			}			
			PlayerPrefs.Save();
			ReturnFromPlayerPrefs();

			return true;
		}else{
			// When funds are short, the Android in-app menu is opened through MenuManager and
			// false is returned.
			MenuManager mm = GameObject.Find("UiCanvasMainMenu").GetComponent<MenuManager>() ;
			GameObject inAppAndroid = GameObject.Find("UiCanvasMainMenu").transform.FindChild("InAppAndroid").gameObject;
			GameObject InAppIOS = GameObject.Find("UiCanvasMainMenu").transform.FindChild("InAppIOS").gameObject;
			mm.ShowMenu(inAppAndroid.GetComponent<Menu>());
			return false;
		}
	}



}
