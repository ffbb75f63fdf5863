/*
 * Fills one substance card from a material id: sets its thumbnail, shows the price unless the
 * material is free, bought or all is unlocked, and hands the material to ScrollItem.
 * RefreshSelection later marks the card when its material is the shoe's current one.
 */
using UnityEngine;

public class SubstanceItem : MonoBehaviour {

	SubstanceMaterial material;

	public void SetSaveItem (int id) {
		material = GlobalVariables.dicOfAllMaterials [id];

		Renderer thumbRenderer = GetComponent<Renderer> ();
		if (thumbRenderer != null) {
			Texture2D thumb = Resources.Load ("Textures/thumb_diffuse_" + material.idOfDiffuseTexture) as Texture2D;
			thumbRenderer.material.SetTexture ("_MainTex", thumb);
		}

		Transform card = transform.parent.GetChild (0);
		bool showPrice = material.price != 0 && !SaveMenager.purchasedMaterials.Contains (material.id) && !GlobalVariables.unlockAll;
		card.FindChild ("Price").gameObject.SetActive (showPrice);
		card.FindChild ("Price").GetChild (0).GetComponent<TextMesh> ().text = material.price.ToString ();
		card.FindChild ("PriceIOS").gameObject.SetActive (false);

		GetComponent<ScrollItem> ().SetMaterial (material);
	}

	public void RefreshSelection () {
		Transform card = transform.parent.GetChild (0);
		int currentId = GlobalVariables.currentShoe.ReturnMaterial (GlobalVariables.currentShoe.currentMaterialName).id;
		// The mark also needs the card's own renderer enabled, so hidden cards never show it.
		card.FindChild ("Selected0").GetComponent<Renderer> ().enabled = card.GetComponent<Renderer> ().enabled && material.id == currentId;
	}
}
