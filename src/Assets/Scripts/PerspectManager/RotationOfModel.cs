/*
 * Turns mouse drags into model viewing. A press that raycasts from the scene camera onto layer 8
 * arms rotation for that hold. While the button is held, vertical movement tilts the HolderCamera
 * parent within a clamp, and horizontal movement spins this object about its own Y axis. Start
 * caches the states that the Reset methods restore. Nothing runs while GlobalVariables.disableGUI
 * is set by the scroll-list handlers.
 */
using UnityEngine;

public class RotationOfModel : MonoBehaviour {
	Camera mainCamera;
	GameObject clickedItem;
	GameObject releasedItem;
	public bool isRotating = false;
	Vector3 startRotationOfRotationHolder;
	Vector3 positionOfCamera;
	Vector3 rotaionOfCamera;
	Vector3 lastPositionOfMouse= new Vector3(0f,0f,0f);
	public bool disableRotationOfModel = false;


	void Start () {	
		 mainCamera=GameObject.Find("ShoeStandScene").transform.FindChild("HolderCamera").FindChild("SceneCamera").GetComponent<Camera>();
		 disableRotationOfModel=false;
		 startRotationOfRotationHolder = transform.eulerAngles;
		 positionOfCamera = mainCamera.transform.position;
		 rotaionOfCamera = GameObject.Find("HolderCamera").transform.eulerAngles;
	}

	void LateUpdate(){
		if(disableRotationOfModel && !GlobalVariables.disableGUI){
			if (Input.GetMouseButtonDown(0)){
				Debug.Log("2");
				lastPositionOfMouse=Input.mousePosition;
				clickedItem = RaycastFunction(Input.mousePosition);
				Debug.Log("Imput position "+Input.mousePosition.ToString());

				if(clickedItem!=null)
				{
					Debug.Log("clicked item "+clickedItem.name);
					isRotating = true;
				}
				else {
					isRotating=false;
				}
			}else if(Input.GetMouseButtonUp(0)){
				releasedItem = RaycastFunction(Input.mousePosition);
			}else if(Input.GetMouseButton(0) && Vector2.Distance(lastPositionOfMouse,Input.mousePosition) > Screen.height / 200 && isRotating){
				GameObject target = GameObject.Find("HolderCamera").gameObject;
				float delta = (Input.mousePosition.y - lastPositionOfMouse.y)/mainCamera.aspect;
				// The Euler x here is 90, so the step is 0.18 degrees per unit of delta. A
				// 50-pixel rise on a 16:9 screen gives delta ≈ 28.1 and a step of about 5.1
				// degrees.
				float fStartDirection = Quaternion.Euler(90f, 0f, 0f).eulerAngles.x;
				float fCurrentDirection = target.transform.eulerAngles.x;
				fStartDirection *= delta*0.002f;

				// The tilt is applied only if the resulting X angle stays strictly between 6 and
				// 70 degrees. Otherwise the movement is dropped, but the stored y is still
				// updated.
				if(fCurrentDirection - fStartDirection < 70 && fCurrentDirection - fStartDirection > 6){
					target.transform.Rotate(-fStartDirection, 0f, 0f);
				}
				lastPositionOfMouse.y = Input.mousePosition.y;
			}

			if(Input.GetMouseButton(0) && Vector2.Distance(lastPositionOfMouse,Input.mousePosition) > Screen.width / 200 ){
				Debug.Log("3");
				if(isRotating){
					 float delta = (Input.mousePosition.x - lastPositionOfMouse.x)/mainCamera.aspect;
					 lastPositionOfMouse= Input.mousePosition;
					 RotateModel(delta);

				}
			

			}
		
		}


	}

	public void ResetRotateOfModel(){
		transform.eulerAngles= startRotationOfRotationHolder;
	}

	public void ResetPostionOfCamera(){
		mainCamera.transform.position =positionOfCamera;
	}

	public void ResetRotaionOfCamera(){
		mainCamera.transform.parent.transform.eulerAngles= rotaionOfCamera ;
		
	}

	public void RotateModel(float speed){
		speed *=1;
		// This is the quaternion's y component, sin 45° ≈ 0.707, so each unit of delta turns the
		// model about 0.53 degrees; a delta of 60 gives roughly 32 degrees.
		float rotModel = Quaternion.Euler(0f, 90f, 0f).y;
		transform.Rotate(new Vector3(0f,-1f,0f),speed*rotModel*0.75f, Space.Self);
	}



	private GameObject RaycastFunction(Vector3 vector){
		int layerMask= 1 << 8;

		Ray ray =mainCamera.ScreenPointToRay(vector);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 500 , layerMask)){
			return hit.collider.gameObject;

		}

		return null;

	}

}
