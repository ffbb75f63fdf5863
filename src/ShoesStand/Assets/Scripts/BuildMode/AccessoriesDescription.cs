/*
 * Tags an accessory object with its id and type as plain inspector fields.
 */
using UnityEngine;

public class AccessoriesDescription : MonoBehaviour {

	public int idOfAccessoires;
	public string typeOfAccessories;
}
