/*
 * Back shoe part that adds middleLeft and middleRight flags; its constructor takes price after the
 * names but passes it to PartOfShoe second.
 */
using UnityEngine;

public class BackShoe : PartOfShoe
{
	public bool middleLeft;
	public bool middleRight;

	public BackShoe(int id,string grName, string obName, int price, bool middleLeft, bool middleRight) : base(id, price, grName, obName)
	{
		this.middleLeft = middleLeft;
		this.middleRight = middleRight;
	}
	
	public BackShoe()
	{
		
	}
}
