/*
 * Shared base for shoe and sole parts: group and object names, metal and accessory flags, and a
 * list of part names; the full constructor clears both flags and starts the list empty.
 */
using System.Collections.Generic;
using UnityEngine;
 
public class PartOfShoe : ItemForBuying
{
	public bool hasMetal;
	public bool hasAccessory;
	public string groupName;
	public string objectName;
	public List<string> listPart; //name ob objects to spwan
	
	/// <summary>
	/// Leaves listPart null, so a caller must assign it before adding names.
	/// </summary>
	public PartOfShoe()
	{
	
	}

	public PartOfShoe(int id, int price, string grName, string objName) : base(id, price)
	{
		this.hasMetal = false;
		this.hasAccessory = false;
		this.groupName = grName;
		this.objectName = objName;
		this.listPart = new List<string>();
	}
}
