/*
 * Hides or shows the shoe model's meshes and tags menu controls at Awake. DisableMeshRenderer
 * walks the shoe hierarchy depth first, trims each name, sets every MeshRenderer to setOnOf and
 * gives that object a disabled MeshCollider plus ScrollBarDisableRotOfModel.
 * AddScirptToGuiELements then walks the GUI hierarchy, adding ScrollBarDisableRotOfModel to
 * buttons, sliders, scroll rects and scrollbars without LazyLoadMenuLoad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DisableEnableMeshRender : MonoBehaviour {

	public bool setOnOf;
	public GameObject rootOfShoe;
	public GameObject rootOfGUI;


	void Awake(){

		DisableMeshRenderer (rootOfShoe);
		if (rootOfGUI == null) {
			// Falls back to the object named UiCanvasMainMenu, which must exist or this line
			// throws.
			rootOfGUI = GameObject.Find ("UiCanvasMainMenu").gameObject;
		}
		AddScirptToGuiELements (rootOfGUI);
	}

	public void Start () {
	

	}

	public void AddScirptToGuiELements(GameObject root){
	
		foreach (Transform childTransform in root.transform) {
		
			GameObject childObject = childTransform.gameObject;
			// Only the Background object itself is skipped; the recursive call below still visits
			// its children.
			if (childObject != GameObject.Find ("UiCanvasMainMenu").transform.FindChild ("Background").gameObject) {
				if (childObject.transform.GetComponent<Button> () != null || childObject.transform.GetComponent<Slider> () != null || childObject.transform.GetComponent<ScrollRect> () != null || childObject.transform.GetComponent<Scrollbar> () != null) {

					if (childObject.transform.GetComponent<LazyLoadMenuLoad> () == null) {
						childObject.AddComponent<ScrollBarDisableRotOfModel>();
					}
				}
			} 
			if ((childObject.name) == "Price") {
				childObject.SetActive (true);
			}
			if ((childObject.name) == "PriceIOS") {
				childObject.SetActive (false);
			}
			AddScirptToGuiELements(childObject);
		}
	}

	public void DisableMeshRenderer(GameObject parent)
	{
		if (parent != null) {
			foreach (Transform childTransform in parent.transform) {
				GameObject childObject = childTransform.gameObject;
				string name = childObject.name;
				// Example: "Heel (1) " loses its trailing space, then everything back to '(' and
				// the space before it, giving "Heel"; "Heel (1) (2)" takes two rounds. An empty or
				// all-space name throws here.
				while (char.IsWhiteSpace((name)[name.Length - 1])) {
					name = name.Remove(name.Length - 1);
				}
				while (((name)[name.Length - 1] == ')')) {
					while ((name)[name.Length - 1] != '(') {
						name = name.Remove(name.Length - 1);
					}
					name = name.Remove(name.Length - 1);
					while (char.IsWhiteSpace((name)[name.Length - 1])) {
						name = name.Remove(name.Length - 1);
					}
				}
				childObject.name = name;
				MeshRenderer meshRenderer = childObject.GetComponent<MeshRenderer> ();
				if (meshRenderer != null) {
					meshRenderer.enabled = setOnOf;
					childObject.AddComponent<MeshCollider> ();
					childObject.AddComponent<ScrollBarDisableRotOfModel> ();
					// The collider is added and then disabled, so it is present but ignored by
					// raycasts until something enables it.
					Collider collider = childObject.GetComponent<Collider> ();
					collider.enabled = false;
				}
				DisableMeshRenderer (childObject);
			}
		}
	}
}
