using System.Collections.Generic;
using UnityEngine;

public class FrontShoe : PartOfShoe
{	
	public bool pointy; //the shoe has pointy front
	public List<string> listPartMiddle; //name ob objects to spwan from middle
	public string middleName; // name of the shoe in Middle Prefs --> "_MidLeft" "_MidRight" "_MidBoth"
	public bool large;

	public FrontShoe(int id,string grName, string obName, bool pointy, int price, string middleName, bool large) : base(id, price, grName, obName)
	{
		this.large = large;
		// listPartMiddle is created only here; the parameterless constructor leaves it and
		// listPart null.
		this.listPartMiddle = new List<string>(); 
		this.pointy = pointy;
		this.middleName = middleName;
	}	
	
	public FrontShoe()
	{
		
	}
}
