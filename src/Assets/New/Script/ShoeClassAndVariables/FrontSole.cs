/*
 * Sole part with a platform flag; its constructor forwards to PartOfShoe, records isPlatform and
 * leaves listPart as an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

public class FrontSole : PartOfShoe
{	
	public bool isPlatform;
	
	public FrontSole(int id, string grName, string obName,int price,bool isPlatform) : base(id, price, grName, obName)
	{
		this.isPlatform = isPlatform;
		this.listPart = new List<string>();
	}	

	public FrontSole()
	{
		
	}
}
