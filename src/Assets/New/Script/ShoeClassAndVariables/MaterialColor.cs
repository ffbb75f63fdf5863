/*
 * Pairs a numeric color id with a Unity Color; the one-argument constructor leaves id at 0.
 */
using UnityEngine;

public class MaterialColor
{
	public int id;
	public Color color;
	
	public MaterialColor(Color col)
	{
		color = col;
	}
	
	public MaterialColor(int id, Color col)
	{
		this.id = id;
		color = col;
	}
	
	public MaterialColor()
	{

	}
}
