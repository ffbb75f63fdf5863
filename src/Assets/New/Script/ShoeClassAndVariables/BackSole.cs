/*
 * Sole part with no fields of its own; its constructor only forwards to PartOfShoe.
 */
using UnityEngine;

public class BackSole : PartOfShoe
{
	public BackSole(int id, string grName, string obName, int price) : base(id, price, grName, obName)
	{
	
	}	
	
	public BackSole()
	{
		
	}
}
