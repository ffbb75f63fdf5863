/*
 * Accessory record with name, mesh name, shoe object and color id; SetTransoform copies a
 * Transform's local position, Euler angles and scale into the stored vectors, so they keep their
 * values if the Transform later moves.
 */
using UnityEngine;

public class Accessories : ItemForBuying
{
	public string name;
	public string meshName;
	public GameObject typeOfShoe;
	public int idOfColor;
	public Vector3 position;
	public Vector3 rotation;
	public Vector3 scale;

	public Accessories()
	{
	
	}


	public Accessories(string name)
	{
		this.name = name;
	}

	public Accessories(string name, string meshName)
	{
		this.name = name;
		this.meshName = meshName;
	}

	public void SetTransoform(Transform tran)
	{
		position = tran.localPosition;
		rotation = tran.localEulerAngles;
		scale = tran.localScale;
	}

}
