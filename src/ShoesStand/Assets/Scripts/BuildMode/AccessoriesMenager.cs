/*
 * Runs the accessory stage of a shoe builder from the camera object. Mouse rays onto the shoe mesh
 * spawn, drag and select decorations, and each one is recorded in
 * GlobalVariables.currentShoe.accessories against the name of the part it sits on. Start must run
 * first, because it caches scene objects, sprites, layer masks and the original tint colours. Each
 * LateUpdate eases the field of view toward FOV, aims the camera at the model centre, a part
 * centre or the selected accessory, turns rotationHolder by angle and handles clicks. Methods
 * called from the UI rotate, scale, copy, cycle or remove accessories, rebuild the picker list,
 * and prune accessories whose host part is swapped away.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AccessoriesMenager : MonoBehaviour {

    /// <summary>
    /// While false, LateUpdate calls AnimateTint every frame until timer passes
    /// durationOfAnimation, then sets it back to true. Start sets it to true, so no tint animation
    /// runs until some caller clears it.
    /// </summary>
    public bool animatedTint;
    /// <summary>
    /// Maps the normalised elapsed time (timer / durationOfAnimation) to the lerp factor that
    /// AnimateTint applies in each call.
    /// </summary>
    public AnimationCurve startAnimationCurve;
    /// <summary>
    /// Each entry pairs a material with the main and specular colours that the shade branch of
    /// AnimateTint moves it toward.
    /// </summary>
    public List<MaterialAndColors> materialsForTint;
    /// <summary>
    /// Snapshot of each tint material's _Color and _SpecColor, taken in Start. ResetTint and the
    /// unshade branch of AnimateTint find an entry again by comparing material names.
    /// </summary>
    private List<MaterialNameAndColors> materialsForTintStartValues;
    /// <summary>
    /// Seconds elapsed in the current tint animation. AnimateTint advances it and LateUpdate resets
    /// it to 0 once it exceeds durationOfAnimation.
    /// </summary>
    private float timer;
    public float durationOfAnimation;

    /// <summary>
    /// Given to every non-ribbon accessory in CreateAccessories, then tinted through its _BaseColor
    /// property.
    /// </summary>
    public Material diamondMaterial;
    /// <summary>
    /// Forces the next RefreshScrollHolder call to rebuild the list even when the type has not
    /// changed. Start sets it and RefreshScrollHolder clears it after a rebuild.
    /// </summary>
    public bool refresh;
    private MenuManager menuManagerScript;
    private RotationOfModel rotationOfModelScript;
    private ModelMenager modelMenagerScript;
    /// <summary>
    /// Holds "ribbons", "rhinestones" or empty. It decides which global list CreateAccessories
    /// searches and which list RefreshScrollHolder shows.
    /// </summary>
    public string typeOfAccessories;

    private Camera camera;
    /// <summary>
    /// Id of the accessory chosen in the list or of the selected accessory. The value -1 means
    /// none, and LateUpdate then places nothing on click.
    /// </summary>
    public int idOfAccessories;
    public bool playedTutorial;
    /// <summary>
    /// Shared raycast result, written by placement in LateUpdate and by DisableRotation(Vector3).
    /// </summary>
    private RaycastHit hit;
    /// <summary>
    /// Mouse position at the last selecting click or drag step. A drag moves the accessory only
    /// when the mouse has left this position.
    /// </summary>
    private Vector3 lastPosition;

    /// <summary>
    /// Accessory being placed or dragged right now. A click sets it and mouse release clears it;
    /// ChangeAccesoriesPosition moves and registers only this object.
    /// </summary>
    private GameObject currentAccessories;
    /// <summary>
    /// Accessory that the sliders, copy, remove and camera focus act on; null when nothing is
    /// selected.
    /// </summary>
    private GameObject lastSelectedAccess;
    private Animator menuForControls;
    private Animator selectRing;
    /// <summary>
    /// Holder of the selection ring, which LateUpdate moves onto lastSelectedAccess while zoomed or
    /// zooming.
    /// </summary>
    private GameObject selectedHolder;
    public Slider rotateSlider;
    public Slider scaleSlider;
    /// <summary>
    /// Rotate-slider value at the last applied rotation, so RotateCurrentAccess turns by the change
    /// since then rather than by the absolute value.
    /// </summary>
    private float lastRotateSliderValue;

    /// <summary>
    /// Focus points under RotationHolder/Centers, found by name in Start. SetFocus picks one per
    /// shoe part.
    /// </summary>
    public GameObject center;
    public GameObject centarOfBackShoe;
    public GameObject centarOfBackSole;
    public GameObject centarOfFrontShoe;
    public GameObject centarOfFrontSole;
    public GameObject centarOfFrontShoeBoot;

    /// <summary>
    /// Start overwrites these with bit masks (1 &lt;&lt; 11 for the model, 1 &lt;&lt; 10 for
    /// accessories, 1 &lt;&lt; 5 for UI), so they are passed straight to Physics.Raycast as
    /// layerMask, not as layer indices.
    /// </summary>
    public int modelLayer;
    public int accessoriesLayer;
    public int uiLayer;
    public int disableRotationLayer;

    /// <summary>
    /// Start sets this to true. While it is true, LateUpdate ignores clicks for picking and
    /// placing; DisableAccessoriesSelection toggles it.
    /// </summary>
    public bool disableSelection;
    /// <summary>
    /// Eased look target used while an accessory is selected.
    /// </summary>
    public Vector3 startFocusAccesPosition;
    /// <summary>
    /// While modelFocus is set, startFocusModelPosition is eased toward endFocusModelPosition and
    /// the camera looks at it.
    /// </summary>
    public Vector3 startFocusModelPosition;
    public Vector3 endFocusModelPosition;
    /// <summary>
    /// Part name from the last SetFocus call; empty until the first call.
    /// </summary>
    private string previusType;
    /// <summary>
    /// When true and nothing is selected, the camera tracks the current part's centre. It also
    /// chooses which field-of-view table Zoom uses.
    /// </summary>
    private bool modelFocus;

    private Quaternion endRotation;
    /// <summary>
    /// Yaw in degrees still to apply to rotationHolder. GetAngleOfRotation sets it and LateUpdate
    /// uses it up at 100 degrees per second.
    /// </summary>
    public float angle;

    /// <summary>
    /// Target field of view. LateUpdate eases camera.fieldOfView toward it every frame.
    /// </summary>
    public float FOV;
    /// <summary>
    /// zoomed is set once easing has settled after an inward move, zooming is true on frames where
    /// easing is still running, and zoomIN records whether the latest step narrowed the view.
    /// </summary>
    public bool zoomed;
    public bool zooming;
    public bool zoomIN;

    /// <summary>
    /// Field-of-view targets in degrees. Zoom overwrites zoomINAccessory on every call, depending
    /// on the menu and the boot size.
    /// </summary>
    public int zoomINBoot = 32;
    public int zoomOUTBoot = 58;
    public int zoomINShoe = 17;
    public int zoomOUTShoe = 28;
    public int zoomINAccessory = 7;
    public int zoomOUTAccessory = 28;


    /// <summary>
    /// Root transform that LateUpdate spins about its local y axis to bring an accessory toward the
    /// camera.
    /// </summary>
    public GameObject rotationHolder;

    /// <summary>
    /// Picker sprites keyed by sprite name and matched against Accessories.name in
    /// RefreshScrollHolder.
    /// </summary>
    private Dictionary<string, Sprite> rhineStonesSprites;
    private Dictionary<string, Sprite> ribboneSprites;
    /// <summary>
    /// Played in the shade branch of AnimateTint and stopped in the unshade branch and at Start.
    /// </summary>
    private ParticleSystem glitter;

    void Start(){
         // Stopped right away so the particles appear only while a shade animation runs.
         glitter = GameObject.Find("Glitter").GetComponent<ParticleSystem>();
         glitter.Stop();
         animatedTint = true;
         materialsForTintStartValues = new List<MaterialNameAndColors>();
         // Captures the untinted colours before any AnimateTint call can change them. A property
         // the material lacks is not read into the snapshot.
         foreach(MaterialAndColors material in materialsForTint){
             MaterialNameAndColors matNew = new MaterialNameAndColors();
             if (material.material.HasProperty("_Color")){
                 matNew.mainColor = material.material.GetColor("_Color");
             }
             if (material.material.HasProperty("_SpecColor")){
                 matNew.specularColor = material.material.GetColor("_SpecColor");
             }
             matNew.material = material.material.name;
             materialsForTintStartValues.Add(matNew);
         }
        rhineStonesSprites = new Dictionary<string, Sprite>();
        // Dictionary.Add throws on a repeated key, so two sprites with the same name in one
        // Resources folder would abort Start here.
        Sprite[] sprites = Resources.LoadAll<Sprite>("Textures/RhineStones");
        foreach (Sprite sprite in sprites)
        {
            rhineStonesSprites.Add(sprite.name, sprite);
        }

        ribboneSprites = new Dictionary<string, Sprite>();
        Sprite[] ribbonSprites = Resources.LoadAll<Sprite>("Textures/Ribbons");
        foreach (Sprite sprite in ribbonSprites)
        {
            ribboneSprites.Add(sprite.name, sprite);
        }
        // -1 means no accessory is chosen. The tutorial and zoom flags start cleared, and the
        // target view starts at zoomOUTShoe (28 by default).
        idOfAccessories = -1;
        playedTutorial = false;
        zoomed = false;
        zooming = false;
        zoomIN = false;
        FOV = zoomOUTShoe;
        refresh = true;
            // Scene objects are located by fixed hierarchy names. If FindChild finds nothing it
            // returns null, and reading .gameObject from it throws.
            selectedHolder = GameObject.Find("ShoeStandScene").transform.FindChild("RotationHolder").FindChild("Decorations").FindChild("SelectedHolder").gameObject;
            menuForControls = GameObject.Find("UiCanvasMainMenu").transform.FindChild("BuildMode3.5").FindChild("Controls").GetComponent<Animator>();
            selectRing = GameObject.Find("ShoeStandScene").transform.FindChild("RotationHolder").FindChild("Decorations").FindChild("SelectedHolder").FindChild("Selected").GetComponent<Animator>();
        



        menuManagerScript = GameObject.Find("UiCanvasMainMenu").GetComponent<MenuManager>();

        // Baseline for the rotation deltas in RotateCurrentAccess.
        lastRotateSliderValue = rotateSlider.value;

        camera = this.gameObject.GetComponent<Camera>();



        GameObject centers = GameObject.Find("ShoeStandScene").transform.FindChild("RotationHolder").FindChild("Centers").gameObject;
        center = centers.transform.FindChild("Center").gameObject;
        centarOfBackShoe = centers.transform.FindChild("CentarOfBackShoe").gameObject;
        centarOfBackSole= centers.transform.FindChild("CentarOfBackSole").gameObject;
        centarOfFrontShoe = centers.transform.FindChild("CentarOfFrontShoe").gameObject;
        centarOfFrontSole = centers.transform.FindChild("CentarOfFrontSole").gameObject;
        previusType = string.Empty;
        // Aims the camera at the model centre before any easing starts.
        camera.transform.LookAt(center.transform.position);

        rotationHolder = GameObject.Find("ShoeStandScene").transform.FindChild("RotationHolder").gameObject;
        // All three focus points start at the centre, so the first eased LookAt calls do not jump.
        startFocusAccesPosition = center.transform.position;
        startFocusModelPosition = center.transform.position;
        endFocusModelPosition = center.transform.position;

        // Picking and placing stay off until DisableAccessoriesSelection(false) is called.
        disableSelection = true;

        hit = new RaycastHit();
        endRotation = new Quaternion(0,1,0,0);

        // Replaces the current shoe's accessory dictionary with a new empty one, so any previous
        // entries are dropped. Every other method here reads this dictionary.
        GlobalVariables.currentShoe.accessories = new Dictionary<GameObject, string>();
        // Bit masks for layers 11, 5 and 10, used as raycast filters.
        modelLayer = 1 << 11;
        uiLayer = 1 << 5;
        accessoriesLayer = 1 << 10;
        rotationOfModelScript = GameObject.Find("ShoeStandScene").transform.FindChild("RotationHolder").GetComponent<RotationOfModel>();
        modelMenagerScript = this.gameObject.GetComponent<ModelMenager>();
            lastSelectedAccess = null;
    }

    public void MoveLeft(bool left){

        // The key snapshot fixes the cycling order as the dictionary's enumeration order.
        List<GameObject> accList = new List<GameObject>(GlobalVariables.currentShoe.accessories.Keys);
        if(GlobalVariables.currentShoe.accessories.Count >0){

            // If lastSelectedAccess is null or not a key, indexOfList ends at Count. With Count 3
            // that gives 3: moving left gives 2 (the last key), and moving right gives 4, which
            // wraps to 0.
            int indexOfList=0;
            foreach(GameObject ac in accList){
                if(ac == lastSelectedAccess){
                    
                    break;
                }    
                indexOfList++;
            }
            // The index wraps at both ends: from 0, left goes to Count-1, and from Count-1, right
            // goes to 0.
            if(left){
                
                indexOfList--;
                if(indexOfList <0){
                    indexOfList = accList.Count-1;
                }
            }else{
                
                indexOfList++;
                
                if(indexOfList >accList.Count-1){
                    indexOfList =0;
                }
            }

            lastSelectedAccess = accList[indexOfList];

            // Copies the new selection's id and type into the picker, so the list shows its type
            // and highlights its entry.
            idOfAccessories = lastSelectedAccess.GetComponent<AccessoriesDescription>().idOfAccessoires;
            RefreshScrollHolder(lastSelectedAccess.GetComponent<AccessoriesDescription>().typeOfAccessories);
            RefreshSelect();
            // Sliders follow the new selection: rotation goes back to the midpoint and scale takes
            // the object's x scale.
            rotateSlider.value = 0.5f;
            scaleSlider.value = lastSelectedAccess.transform.localScale.x;
            // Sets angle so that LateUpdate turns the model until the newly selected accessory
            // faces the camera.
            GetAngleOfRotation(lastSelectedAccess.transform);
        }
    }

    public void RemoveLastAccessory(){
        // Acts on the selected accessory and does nothing when no accessory is selected or the
        // dictionary is empty.
        if (GlobalVariables.currentShoe.accessories.Count > 0 && lastSelectedAccess!=null){
            List<GameObject> accList = new List<GameObject>(GlobalVariables.currentShoe.accessories.Keys);
            // Removing the only accessory zooms back out to the whole model first.
            if (accList.Count == 1){
                modelFocus = false;
                Zoom(false);
            }
            // Defaults to the last key's name and is replaced by the selected accessory's name
            // when it is found among the keys.
            string nameAccessoriesOfModel = accList[accList.Count-1].name;
            int index = 0;
            foreach(GameObject ac in accList){
                if(ac == lastSelectedAccess){
                    nameAccessoriesOfModel = accList[index].name;
                    break;
                }
                index++;
            }    


            GlobalVariables.currentShoe.accessories.Remove(lastSelectedAccess);
            // The scene object is looked up by name under Decorations/Created and destroyed, after
            // the dictionary entry has been removed.
            GameObject created = GameObject.Find("ShoeStandScene").transform.FindChild("RotationHolder").FindChild("Decorations").FindChild("Created").gameObject;
            GameObject accObject = created.transform.FindChild(nameAccessoriesOfModel).gameObject;
            // The camera's model focus then eases from the removed object's position.
            startFocusModelPosition = accObject.transform.position;
            Object.DestroyObject(accObject);
            
            // Called before the change, as in the other methods that modify accessories here.
            GlobalVariables.currentShoe.DeleteRefToRightLeft();
            accList = new List<GameObject>(GlobalVariables.currentShoe.accessories.Keys);
            // Selection moves to the last remaining key. If none remain, the picker highlight and
            // the shoe's hasAccessoryMat flag are cleared.
            if (accList.Count >0){
                lastSelectedAccess = accList[accList.Count-1];
                
                idOfAccessories = lastSelectedAccess.GetComponent<AccessoriesDescription>().idOfAccessoires;
                RefreshScrollHolder(lastSelectedAccess.GetComponent<AccessoriesDescription>().typeOfAccessories);
                RefreshSelect();
            }
            else{
                ClearNameOfAccessories();
                GlobalVariables.currentShoe.hasAccessoryMat = false;
            }
        }
    }

    public void RemoveAllAccess(){
        // Only shows alert 3 when accessories exist; removal itself happens in
        // RemoveAllAccessFromModel.
        if (GlobalVariables.currentShoe.accessories.Count != 0){
            menuManagerScript.ShowAlert(3);
              
        }
    }

    public void RemoveAllAccessFromModel(){
        // Iterates a copy of the keys because DeleteAccessoriesFromModelAndList removes entries,
        // and changing a Dictionary while enumerating it throws.
        List<GameObject> accList = new List<GameObject>(GlobalVariables.currentShoe.accessories.Keys);
        foreach(GameObject ac in accList){
                DeleteAccessoriesFromModelAndList(ac);
            }
        // Afterwards the camera leaves part focus, zooms out, and the picker and material flag are
        // reset.
        modelFocus = false;
        Zoom(false);
        ClearNameOfAccessories();

        GlobalVariables.currentShoe.DeleteRefToRightLeft();
        GlobalVariables.currentShoe.hasAccessoryMat = false;

    }


    public void CopyCurrentAccessory(){
        if (lastSelectedAccess != null){
            // The first child's renderer bounds are in world space. Candidate spots sit one full
            // bounds width or height away from the centre. The points named top and bottom move
            // along x, and left and right move along y.
            Vector3 center = lastSelectedAccess.transform.GetChild(0).GetComponent<Renderer>().bounds.center;
            float width = lastSelectedAccess.transform.GetChild(0).GetComponent<Renderer>().bounds.size.x;
            float height = lastSelectedAccess.transform.GetChild(0).GetComponent<Renderer>().bounds.size.y;

            Vector3 top = center;
            Vector3 bottom = center;
            Vector3 left = center;
            Vector3 right = center;
            int modifier = (int)(30 * lastSelectedAccess.transform.localScale.x);

            top.x = center.x + width;
            bottom.x = center.x - width;
            left.y = center.y + height;
            right.y = center.y - height;

            RaycastHit hit1 = new RaycastHit();
            Transform lastSelectedTransform = lastSelectedAccess.transform;
            bool accessoriesCanBeCreated = false;
            // A candidate is accepted when a ray through its screen point hits the model on an
            // allowed material and no accessory lies on the same ray. The candidates are tried in
            // order, and the first success leaves its hit in hit1.
            if (Physics.Raycast(camera.ScreenPointToRay(camera.WorldToScreenPoint(top)), out hit1, Mathf.Infinity, modelLayer) && CanSetAccessories(hit1) && !Physics.Raycast(camera.ScreenPointToRay(camera.WorldToScreenPoint(top)), Mathf.Infinity, accessoriesLayer)){
                accessoriesCanBeCreated = true;
            }else if (Physics.Raycast(camera.ScreenPointToRay(camera.WorldToScreenPoint(bottom)), out hit1, Mathf.Infinity, modelLayer) && CanSetAccessories(hit1) && !Physics.Raycast(camera.ScreenPointToRay(camera.WorldToScreenPoint(bottom)), Mathf.Infinity, accessoriesLayer)){
                accessoriesCanBeCreated = true;
            }else if (Physics.Raycast(camera.ScreenPointToRay(camera.WorldToScreenPoint(left)), out hit1, Mathf.Infinity, modelLayer) && CanSetAccessories(hit1) && !Physics.Raycast(camera.ScreenPointToRay(camera.WorldToScreenPoint(left)), Mathf.Infinity, accessoriesLayer)){
                accessoriesCanBeCreated = true;
            }else if (Physics.Raycast(camera.ScreenPointToRay(camera.WorldToScreenPoint(right)), out hit1, Mathf.Infinity, modelLayer) && CanSetAccessories(hit1) && !Physics.Raycast(camera.ScreenPointToRay(camera.WorldToScreenPoint(right)), Mathf.Infinity, accessoriesLayer)){
                accessoriesCanBeCreated = true;
            }
            if (accessoriesCanBeCreated){
                
                Transform parent = lastSelectedAccess.transform.parent;
                // The clone is named after the highest numeric suffix among keys whose name
                // contains the source's prefix, plus one. For example, keys Star_0 and Star_2 make
                // the copy Star_3. int.Parse throws if a matching name has no number after '_'.
                currentAccessories = GameObject.Instantiate(lastSelectedAccess);
                
                int num = -1;
                List<GameObject> accList = new List<GameObject>(GlobalVariables.currentShoe.accessories.Keys);
                foreach(GameObject access in accList){
                    if(access.name.Contains(lastSelectedAccess.name.Split('_')[0])){
                        int currentNum =int.Parse(access.name.Split('_')[1]);
                        if(currentNum>num){
                            num=currentNum;
                        }
                    }
                }
                num++;
                currentAccessories.name= lastSelectedAccess.name.Split('_')[0]+"_"+num;
                currentAccessories.transform.SetParent(parent);
                // currentAccessories has to be the clone before this call, because
                // ChangeAccesoriesPosition moves it and adds it to the dictionary with the host
                // part's name.
                ChangeAccesoriesPosition(hit1);
                // ChangeAccesoriesPosition sets the surface-facing orientation; then the source's
                // scale and its world z rotation are copied over.
                currentAccessories.transform.localScale = lastSelectedTransform.localScale;
                Vector3 euler = currentAccessories.transform.eulerAngles;
                euler.z = lastSelectedAccess.transform.rotation.eulerAngles.z;
                currentAccessories.transform.eulerAngles = euler;
                lastSelectedAccess = currentAccessories;
                // The copy becomes the selection and plays the show animation on its first child.
                lastSelectedAccess.transform.GetChild(0).GetComponent<Animation>().Play("AccessoriesShow");
            }else{
                // Popup 5 is shown when none of the four spots is free.
                menuManagerScript.ShowMessageOnPopup(5);
            }
        }
    }

    public void RotateCurrentAccess(){
        GlobalVariables.currentShoe.DeleteRefToRightLeft();
        // Rotation is relative: each unit of slider travel is 360 degrees about the local z axis.
        // Moving from 0.5 to 0.75 turns the accessory 90 degrees.
        float value = rotateSlider.value - lastRotateSliderValue;
        if (lastSelectedAccess != null){
            List<GameObject> accList = new List<GameObject>(GlobalVariables.currentShoe.accessories.Keys);
            foreach(GameObject ac in accList){
                if(ac == lastSelectedAccess){
                    GameObject created = GameObject.Find("ShoeStandScene").transform.FindChild("RotationHolder").FindChild("Decorations").FindChild("Created").gameObject;
                    GameObject accObject = created.transform.FindChild(lastSelectedAccess.name).gameObject;
                    ac.transform.Rotate(new Vector3(0,0,1),value*360,Space.Self);
                    // The baseline advances only when the selected accessory is a dictionary key,
                    // so otherwise the change carries into the next call.
                    lastRotateSliderValue = rotateSlider.value;

                            
                }
            }            
        }
    }

    public void ScaleCurrentAccess(){
      GlobalVariables.currentShoe.DeleteRefToRightLeft();
         if (lastSelectedAccess != null){
            List<GameObject> accList = new List<GameObject>(GlobalVariables.currentShoe.accessories.Keys);
            foreach(GameObject ac in accList){
                if(ac == lastSelectedAccess){

                   GameObject created = GameObject.Find("ShoeStandScene").transform.FindChild("RotationHolder").FindChild("Decorations").FindChild("Created").gameObject;
                    GameObject accObject = created.transform.FindChild(lastSelectedAccess.name).gameObject;
                    // Scale is absolute and uniform: a slider value of 1.2 sets all three axes to
                    // 1.2.
                    Vector3 newScale = new Vector3(scaleSlider.value, scaleSlider.value, scaleSlider.value);
                    ac.transform.localScale = newScale;
        
                            
                }
            }            
        }
    }
    
    public void DeleteAccessoriesFromModelAndList(GameObject ac){
        // The dictionary entry is removed first. Then the child of Created with the same name is
        // destroyed, and a missing child would throw when .gameObject is read.
        if (ac != null && GlobalVariables.currentShoe.accessories.Count != 0){
            string nameOfAccessories = ac.name;
            GlobalVariables.currentShoe.accessories.Remove(ac);
            GameObject created = GameObject.Find("ShoeStandScene").transform.FindChild("RotationHolder").FindChild("Decorations").FindChild("Created").gameObject;
            GameObject accObject = created.transform.FindChild(nameOfAccessories).gameObject;
            Object.DestroyObject(accObject);
        }
    }

    public void SetModelFocus(bool focus){
        // LateUpdate and Zoom read this flag; it is not applied until their next call.
        modelFocus = focus;
    }   

    public void ResetPostionsOfCeneters()
    {
        // Puts both model focus points back on the model centre.
        startFocusModelPosition = center.transform.position;
        endFocusModelPosition = center.transform.position;
    }
    public void SetFocus(string nameOfPart){
        // On the first call, the accessory focus takes the last model end point and model easing
        // starts from the centre.
        if (previusType == string.Empty)
        {
            startFocusAccesPosition = endFocusModelPosition;
            startFocusModelPosition = center.transform.position;
        }
        else if (nameOfPart != previusType)
        {
            // When the part changes, easing starts from the old part's centre. An unlisted name
            // leaves the start unchanged.
            switch (previusType)
            {
                case "backShoes":
                        startFocusModelPosition = centarOfBackShoe.transform.position;
                    break;

                case "frontShoes":
                        startFocusModelPosition = centarOfFrontShoe.transform.position;
                    break;
                case "backSoles":
                        startFocusModelPosition = centarOfBackSole.transform.position;
                    break;
                case "frontSoles":
                        startFocusModelPosition = centarOfFrontSole.transform.position;
                    break;
            }
        }
        // The end point becomes the new part's centre, and an unlisted name keeps the previous
        // end. LateUpdate calls this every frame while modelFocus is set, so a repeated name only
        // refreshes the end point.
        switch (nameOfPart)
        {
            case "backShoes":
                    endFocusModelPosition = centarOfBackShoe.transform.position;
                break;

            case "frontShoes":
                    endFocusModelPosition = centarOfFrontShoe.transform.position;
                break;
            case "backSoles":
                   endFocusModelPosition = centarOfBackSole.transform.position;
                break;
            case "frontSoles":
                endFocusModelPosition = centarOfFrontSole.transform.position;
                break;
        }

        previusType = nameOfPart;

        // If the camera is neither zoomed nor zooming, easing starts from the model centre
        // instead.
        if(!zoomed && !zooming){
            startFocusModelPosition = center.transform.position;
        }
    }

    public void ClearCurrentAccessory(){
        lastSelectedAccess = null;
    }

    public void ClearNameOfAccessories(){
        // With the id at -1, the RefreshSelect call below unhighlights every list entry, unless an
        // entry itself has id -1.
        idOfAccessories = -1;
        
        // Both module buttons go back to their start image, and their selected image is hidden.
        Image selectedModel1 =  GameObject.Find("UiCanvasMainMenu").transform.FindChild("BuildMode3.5").FindChild("ModulsButton1").FindChild("Selected").GetComponent<Image>(); 
        Image selectedModel2 =  GameObject.Find("UiCanvasMainMenu").transform.FindChild("BuildMode3.5").FindChild("ModulsButton2").FindChild("Selected").GetComponent<Image>(); 
        GameObject.Find("UiCanvasMainMenu").transform.FindChild("BuildMode3.5").FindChild("ModulsButton1").FindChild("StartImage").gameObject.SetActive(true);
        selectedModel1.enabled = false;

        GameObject.Find("UiCanvasMainMenu").transform.FindChild("BuildMode3.5").FindChild("ModulsButton2").FindChild("StartImage").gameObject.SetActive(true);
        selectedModel2.enabled = false;
        RefreshSelect();
    }


    void OnApplicationQuit(){
        // Quitting while BuildMode4 is open puts the tint materials back to their captured
        // colours.
        if (menuManagerScript.CurrentMenu.name =="BuildMode4"){
            ResetTint();
        }
    }

    public void ResetTint(){
        // Restores the single shadow without glow and shows the original model references. This is
        // the end state of the unshade animation, reached at once.
        GameObject.Find("Shadow").GetComponent<Renderer>().enabled = true;
        GameObject.Find("ShadowRight").GetComponent<Renderer>().enabled = false;
        GameObject.Find("ShadowLeft").GetComponent<Renderer>().enabled = false;
        GameObject.Find("Glow").GetComponent<MeshRenderer>().enabled = false;
 
        GlobalVariables.currentShoe.ShowReferentOfOriginalModels(true);

        // Each material is matched to its Start snapshot by name. A material without a match gets
        // the colours of a freshly constructed MaterialNameAndColors.
        foreach (MaterialAndColors material in materialsForTint)
        {
            MaterialNameAndColors matNew = new MaterialNameAndColors();
            foreach (MaterialNameAndColors originalMatNew in materialsForTintStartValues)
            {
                if (material.material.name == originalMatNew.material)
                {
                    matNew = originalMatNew;
                    break;
                }
            }
            if (material.material.HasProperty("_Color")) {
    
                Color currentColor = material.material.GetColor("_Color");
                // The ×255 scaling is undone by the /255 below, so the stored colour is exactly
                // the snapshot value.
                Vector4 vec = new Vector4(currentColor.r * 255, currentColor.g * 255, currentColor.b * 255, currentColor.a * 255);
                Color preCol = matNew.mainColor;
                Vector4 vec2 = new Vector4(preCol.r * 255, preCol.g * 255, preCol.b * 255, preCol.a * 255);
                    
                vec = vec2;
                    
                currentColor = new Color(vec.x / 255, vec.y / 255, vec.z / 255, vec.w / 255);
                material.material.SetColor("_Color", currentColor);
            }
            if (material.material.HasProperty("_SpecColor")){
                 
                Color currentColor = material.material.GetColor("_SpecColor");
                Vector4 vec = new Vector4(currentColor.r * 255, currentColor.g * 255, currentColor.b * 255, currentColor.a * 255);
                Color preCol = matNew.specularColor;
                Vector4 vec2 = new Vector4(preCol.r * 255, preCol.g * 255, preCol.b * 255, preCol.a * 255);
                    
                vec = vec2;
                    
                currentColor = new Color(vec.x / 255, vec.y / 255, vec.z / 255, vec.w / 255);
                material.material.SetColor("_SpecColor", currentColor);
            }
        }
    }

    public void AnimateTint(bool shade)
    {
        // Progress fraction of the animation; for example, timer 0.5 and duration 2 give 0.25,
        // which the curve then reshapes.
        float currentTimeNormalization = timer / durationOfAnimation;

            // Shading plays the glitter, copies references to the left and right models, hides the
            // originals, and swaps the single shadow for the side shadows plus glow.
            if (shade)
            {
                glitter.Play();
                GlobalVariables.currentShoe.CopyRefsToLeftRight();
                GlobalVariables.currentShoe.ShowReferentOfOriginalModels(false);

                GameObject.Find("Shadow").GetComponent<Renderer>().enabled = false;
                GameObject.Find("ShadowRight").GetComponent<Renderer>().enabled = true;
                GameObject.Find("ShadowLeft").GetComponent<Renderer>().enabled = true;
                GameObject.Find("Glow").GetComponent<MeshRenderer>().enabled = true;

                foreach (MaterialAndColors material in materialsForTint)
                {
                    if (material.material.HasProperty("_Color"))
                    {
                        Color currentColor = material.material.GetColor("_Color");
                        Vector4 vec = new Vector4(currentColor.r * 255, currentColor.g * 255, currentColor.b * 255, currentColor.a * 255);
                        Color preCol = material.mainColor;
                        Vector4 vec2 = new Vector4(preCol.r * 255, preCol.g * 255, preCol.b * 255, preCol.a * 255);
                    
                        // Lerps from the already-moved current colour, so the steps compound. From
                        // 0 toward 255, a factor of 0.5 gives 127.5, and a next factor of 0.6
                        // gives 127.5 + 0.6 × 127.5 = 204.
                        vec = Vector4.Lerp(vec, vec2, startAnimationCurve.Evaluate(currentTimeNormalization));
                    
                        currentColor = new Color(vec.x / 255, vec.y / 255, vec.z / 255, vec.w / 255);
                        material.material.SetColor("_Color", currentColor);
                    }
                    if (material.material.HasProperty("_SpecColor"))
                    {
                        Color specularcurrentColor = material.material.GetColor("_SpecColor");
                        Vector4 specularvec = new Vector4(specularcurrentColor.r * 255, specularcurrentColor.g * 255, specularcurrentColor.b * 255, specularcurrentColor.a * 255);
                        Color specularpreCol = material.specularColor;
                        Vector4 specularvec2 = new Vector4(specularpreCol.r * 255, specularpreCol.g * 255, specularpreCol.b * 255, specularpreCol.a * 255);
                        specularvec = Vector4.Lerp(specularvec, specularvec2, startAnimationCurve.Evaluate(currentTimeNormalization));
                        specularcurrentColor = new Color(specularvec.x / 255, specularvec.y / 255, specularvec.z / 255, specularvec.w / 255);
                        material.material.SetColor("_SpecColor", specularcurrentColor);
                    }
                }
            }
            else
            {
                // Unshading reverses the scene changes and lerps each material back toward its
                // Start snapshot, which is found by name as in ResetTint.
                glitter.Stop();
                GameObject.Find("Shadow").GetComponent<Renderer>().enabled = true;
                GameObject.Find("ShadowRight").GetComponent<Renderer>().enabled = false;
                GameObject.Find("ShadowLeft").GetComponent<Renderer>().enabled = false;
                GameObject.Find("Glow").GetComponent<MeshRenderer>().enabled = false;
                GlobalVariables.currentShoe.ShowReferentOfOriginalModels(true);

                foreach (MaterialAndColors material in materialsForTint)
                {
                    MaterialNameAndColors matNew = new MaterialNameAndColors();
                    foreach (MaterialNameAndColors originalMatNew in materialsForTintStartValues)
                    {
                        if(material.material.name == originalMatNew.material)
                        {
                            matNew = originalMatNew;
                            break;
                        }
                    }
                    if (material.material.HasProperty("_Color"))
                    {

                        Color currentColor = material.material.GetColor("_Color");
                        Vector4 vec = new Vector4(currentColor.r * 255, currentColor.g * 255, currentColor.b * 255, currentColor.a * 255);
                        Color preCol = matNew.mainColor;
                        Vector4 vec2 = new Vector4(preCol.r * 255, preCol.g * 255, preCol.b * 255, preCol.a * 255);
                    
                        vec = Vector4.Lerp(vec, vec2, startAnimationCurve.Evaluate(currentTimeNormalization));
                    
                        currentColor = new Color(vec.x / 255, vec.y / 255, vec.z / 255, vec.w / 255);
                        material.material.SetColor("_Color", currentColor);
                    }
                    if (material.material.HasProperty("_SpecColor"))
                    {
                        Color currentColor = material.material.GetColor("_SpecColor");
                        Vector4 vec = new Vector4(currentColor.r * 255, currentColor.g * 255, currentColor.b * 255, currentColor.a * 255);
                        Color preCol = matNew.specularColor;
                        Vector4 vec2 = new Vector4(preCol.r * 255, preCol.g * 255, preCol.b * 255, preCol.a * 255);
                    
                        vec = Vector4.Lerp(vec, vec2, startAnimationCurve.Evaluate(currentTimeNormalization));
                    
                        currentColor = new Color(vec.x / 255, vec.y / 255, vec.z / 255, vec.w / 255);
                        material.material.SetColor("_SpecColor", currentColor);
                    }
                    
                }
            }
            // Advanced once per call. LateUpdate makes at most one call per frame, because its two
            // branches need opposite menu names.
            timer += Time.deltaTime;
       
    }

    void LateUpdate(){
        // The tutorial animator is triggered once per component lifetime, on the first frame that
        // any accessory id is chosen.
        if (idOfAccessories != -1 && !playedTutorial){
            GameObject.Find("RhineStoneTutorial").GetComponent<Animator>().SetBool("PlayTutorial",true);
            playedTutorial = true;
        }
        if (!animatedTint)
        {
             // The current menu sets the direction: BuildMode4 shades, and any other menu
             // unshades.
             if (timer <= durationOfAnimation && menuManagerScript.CurrentMenu.name=="BuildMode4")
            {
                AnimateTint(true);
            }
             if (timer <= durationOfAnimation && menuManagerScript.CurrentMenu.name!="BuildMode4")
            {
                AnimateTint(false);
                
            }
        }

        // When the duration has passed, the animation stops and the timer resets for the next one.
        if (timer > durationOfAnimation)
        {
            animatedTint = true;
            timer = 0;
        }


        int currentAngle = (int)Mathf.Ceil(camera.fieldOfView);
        int newFOV = (int)Mathf.Ceil(FOV);
        currentAngle--;
        // Each frame moves a Time.deltaTime×4 share of the gap toward FOV and stops within 0.1
        // degree. At 60 fps, going from 28 to 7 closes about 1.4 degrees in the first frame.
        // Vector3.Lerp clamps t at 1, so frames longer than 0.25 s snap to the target.
        if(Mathf.Abs(camera.fieldOfView - FOV) > 0.1f){
            float prevousFOV = camera.fieldOfView;
            camera.fieldOfView = (Vector3.Lerp(new Vector3(camera.fieldOfView,0,0), new Vector3(FOV, 0, 0), Time.deltaTime*4)).x;
            // Records the direction of this step; it decides whether a settled view counts as
            // zoomed in.
            if (prevousFOV > camera.fieldOfView){
                zoomIN = true;
            }else{
                zoomIN = false;
            }
            zooming = true;
        }else{
            
            // Once settled, zoomed is true only if the last movement was inward.
            float prevousFOV = camera.fieldOfView;
            zooming = false;
            zooming = false;
            if (zoomIN){
                zoomed = true;
            }else{
                zoomed = false;
            }
        }

        // The idle camera animation runs whenever the latest step was not inward. The block below
        // stops it while a selected accessory is zoomed or zooming.
        if(!zoomIN && !camera.GetComponent<Animation>().IsPlaying("CameraIdle")){
            camera.GetComponent<Animation>().Play("CameraIdle");
        }


        if (lastSelectedAccess != null){
            
            if (zoomed || zooming){
                camera.GetComponent<Animation>().Stop("CameraIdle");
                // The controls menu and the ring open only if the menu's parent is active and the
                // menu is not already open.
                if (menuForControls.transform.parent.gameObject.activeSelf && !menuForControls.GetBool("IsOpen")){
                    menuForControls.SetBool("IsOpen",true);
                    selectRing.SetBool("IsOpen",true);
                }
                // LookAt points the holder's +z at the camera. The 180-degree turn about x flips
                // +z away, so Translate(0,0,-0.5) moves the ring 0.5 units toward the camera.
                selectedHolder.transform.position = lastSelectedAccess.transform.position;
                selectedHolder.transform.LookAt(camera.transform.position);
                selectedHolder.transform.Rotate(new Vector3(1,0,0),180);
                selectedHolder.transform.Translate(0,0,-0.5f);

                // The ring is 0.1 larger than the accessory on each axis.
                Vector3 scale = lastSelectedAccess.transform.localScale;
                scale.x += 0.1f;
                scale.y += 0.1f;
                scale.z += 0.1f;

                selectedHolder.transform.localScale = scale;
            }
            if (!GlobalVariables.disableGUI){
                // The Selected animator flag is set on a press only if the mouse has moved since
                // lastPosition, and it is cleared on release.
                if (Input.GetMouseButtonDown(0) && lastPosition != Input.mousePosition){
                    menuForControls.SetBool("Selected",true);
                    selectRing.SetBool("Selected",true);

                }
                if (Input.GetMouseButtonUp(0)){
                    menuForControls.SetBool("Selected",false);
                    selectRing.SetBool("Selected",false);
                    
                }    
            }
            
            
        }else if (menuForControls.transform.parent.gameObject.activeSelf){

                // With no selection, the controls and the ring close while their menu is active.
                menuForControls.SetBool("IsOpen",false);
                selectRing.SetBool("IsOpen",false);
            
        }
        // A fully zoomed-out camera also closes them.
        if (!zoomed && !zooming && menuForControls.transform.parent.gameObject.activeSelf){
                menuForControls.SetBool("IsOpen",false);
                selectRing.SetBool("IsOpen",false);
            }

        // While zooming out, the model's end focus returns to the centre.
        if (!zoomIN && zooming && !zoomed){
            endFocusModelPosition = center.transform.position;
        }

        if (zoomed && !zoomIN){
            // A finished zoom-out drops the selection, which hands the focus logic below to the
            // model branches.
            lastSelectedAccess = null;
        }
        // Focus priority: the selected accessory first, then the part centre when modelFocus is
        // set, then the model centre while zooming out or when a boot's front shoe was the last
        // part.
        if (lastSelectedAccess != null){
            startFocusModelPosition = lastSelectedAccess.transform.position;
            if (!zoomIN && zooming){
                // The accessory focus eases toward the centre at 1× deltaTime while zooming out
                // and toward the accessory at 2× while zoomed or zooming in. It stops moving
                // within 0.01 units.
                if(Vector3.Distance(startFocusAccesPosition, center.transform.position) >0.01f){
                    startFocusAccesPosition = Vector3.Lerp(startFocusAccesPosition, center.transform.position, Time.deltaTime);
                }
            }else if (zoomed || zooming){
                if(Vector3.Distance(startFocusAccesPosition, lastSelectedAccess.transform.position)>0.01f){
                    startFocusAccesPosition = Vector3.Lerp(startFocusAccesPosition, lastSelectedAccess.transform.position, Time.deltaTime*2);
                }
            }
            camera.transform.LookAt(startFocusAccesPosition);
        }else if (modelFocus){
            
            startFocusModelPosition = Vector3.Lerp(startFocusModelPosition, endFocusModelPosition, Time.deltaTime*2);
            camera.transform.LookAt(startFocusModelPosition);
            // Passes the current part of the model manager each frame, so part switches retarget
            // the eased focus.
            SetFocus(modelMenagerScript.partOfShoe);
        }else if (!zoomIN && zooming || (GlobalVariables.currentShoe.typeOfShoes == "boots" && previusType == "frontShoes")){
            startFocusModelPosition = Vector3.Lerp(startFocusModelPosition, center.transform.position, Time.deltaTime*4);
            camera.transform.LookAt(startFocusModelPosition);
        }

        



        // Turns at 100 degrees per second. With angle 30 at 60 fps, each frame turns about 1.67
        // degrees. A step past zero clamps angle to 0, and anything within ±2 degrees is left
        // unapplied.
        float changeAngle = Time.deltaTime * 100;
        if (angle > 2 || angle < -2){
            if (angle > 0){
                rotationHolder.transform.Rotate(new Vector3(0,1,0),changeAngle,Space.Self);
                angle -= changeAngle;
                if (angle <0){
                    angle =0;
                }
            }else{
                rotationHolder.transform.Rotate(new Vector3(0,1,0),-changeAngle,Space.Self);
                angle += changeAngle;
                if (angle > 0){
                    angle = 0;
                }
            }
        }


        // Picking and placing run only while selection is enabled and the GUI is not disabled.
        if (!disableSelection && !GlobalVariables.disableGUI){
            // A click on an accessory selects it; FindAccessories also zooms in and refreshes the
            // picker. The mouse position is stored as the drag origin.
            if (Input.GetMouseButtonDown(0) && FindAccessories()){
                if (currentAccessories != null){
                    Debug.Log(currentAccessories.name);
                }
                lastPosition = Input.mousePosition;
            }

            if (Input.GetMouseButtonDown(0) && idOfAccessories != -1){
                    // A new accessory is placed only on an allowed model material and only when
                    // the click is not on an existing accessory. This repeats FindAccessories, so
                    // clicking an accessory selects it instead.
                    if (Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, modelLayer) && CanSetAccessories(hit) && !FindAccessories() && idOfAccessories != -1){
                        // For the first accessory, the accessory focus starts at the model centre.
                        if (GlobalVariables.currentShoe.accessories.Count == 0){
                            startFocusAccesPosition = center.transform.position;
                        }
                        // CreateAccessories returns null when the id is in neither list, and then
                        // nothing is placed.
                        currentAccessories = CreateAccessories(idOfAccessories);
                        if (currentAccessories != null){
                            
                            ChangeAccesoriesPosition(hit);

                            // The new object's renderer is enabled, the model turns toward it, it
                            // becomes the selection, the sliders reset to 0.5 and 1, and the view
                            // targets zoomINAccessory.
                            currentAccessories.transform.GetChild(0).GetComponent<Renderer>().enabled = true;
                            GetAngleOfRotation(currentAccessories.transform);
                            lastSelectedAccess = currentAccessories;
                            rotateSlider.value = 0.5f;
                            scaleSlider.value = 1;
                            FOV = zoomINAccessory;
                        }
                    }

            }else if (Input.GetMouseButton(0) && currentAccessories != null && lastPosition !=Input.mousePosition){
                if (Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, modelLayer) && CanSetAccessories(hit)){
                    ChangeAccesoriesPosition(hit);
                    lastPosition = Input.mousePosition;
                }

                 // While the pointer ray hits the model,
                 // rotationOfModelScript.disableRotationOfModel is set to false; release sets it
                 // back to true.
                 if(DisableRotation(Input.mousePosition)){
                    rotationOfModelScript.disableRotationOfModel = false;
                }
            }else if (Input.GetMouseButtonUp(0) && currentAccessories != null){
                rotationOfModelScript.disableRotationOfModel = true;
                // Release ends the drag, so later moves no longer reposition the object.
                currentAccessories = null;
            }
        }
    }

    public void Zoom(bool zoom){
        // zoomINAccessory becomes 30 in BuildMode4 when the boot's front shoe is large, 17
        // otherwise in BuildMode4, and 7 in other menus.
        if (menuManagerScript.CurrentMenu.name == "BuildMode4" ){
            if(GlobalVariables.currentShoe.typeOfShoes != null && GlobalVariables.currentShoe.typeOfShoes == "boots" && GlobalVariables.currentShoe.frontShoe != null && GlobalVariables.currentShoe.frontShoe.large){
                    zoomINAccessory = 30;
            }else{
                zoomINAccessory = 17;
            }
        }else{
            zoomINAccessory = 7;        
        }
        
        // Part-focus table: boots use zoomINBoot (32) in; out, they use zoomOUTBoot (58) when the
        // front shoe is large, else 40. Other shoe types use zoomINShoe (17) and zoomOUTShoe (28).
        if (modelFocus){
            if (zoom){
                if (GlobalVariables.currentShoe.typeOfShoes == "boots"){
                    if (GlobalVariables.currentShoe.frontShoe.large){
                        FOV = zoomINBoot;
                    }else{
                        FOV = zoomINBoot;
                    }
                }else{
                    FOV = zoomINShoe;
                }
            }else{
                if (GlobalVariables.currentShoe.typeOfShoes == "boots"){
                    if (GlobalVariables.currentShoe.frontShoe.large){
                        FOV = zoomOUTBoot;
                    }else{
                        FOV = 40;
                    }
                }else{
                    FOV = zoomOUTShoe;
                }
                
            }
        }else{
            // Without part focus, BuildMode4 first sends the model's end focus back to the centre.
            if(menuManagerScript.CurrentMenu.name == "BuildMode4"){
                endFocusModelPosition = center.transform.position;
            }
            // Zooming in uses zoomINAccessory. Zooming out uses 58 or 40 for boots with a front
            // shoe, depending on its size, and zoomOUTAccessory (28) otherwise.
            if (zoom){
                FOV = zoomINAccessory;
            }else{
                if (GlobalVariables.currentShoe.typeOfShoes != null && GlobalVariables.currentShoe.typeOfShoes =="boots" && GlobalVariables.currentShoe.frontShoe != null){
                    if(GlobalVariables.currentShoe.frontShoe.large){
                        FOV =zoomOUTBoot;
                        Debug.Log("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
                  }
                  else{
                      FOV = 40;
                }
                }else{
                    FOV = zoomOUTAccessory;
                }
                
                // BuildMode2 with nothing selected also recentres the end focus. Zoom only sets
                // targets; LateUpdate does the easing.
                if(menuManagerScript.CurrentMenu.name == "BuildMode2" && lastSelectedAccess == null)
                {
                    endFocusModelPosition = center.transform.position;
                }
            }
        }
    }

    public float GetAngleOfRotation(Transform accessTran){

        // Both vectors run from the model centre and are flattened to y = 0, so only the
        // horizontal angle counts.
        Vector3 accessoriesToCenter = accessTran.position - center.transform.position;
        Vector3 cameraToCenter = camera.transform.position - center.transform.position;
        
        accessoriesToCenter.y = 0;
        cameraToCenter.y = 0;    
        
        // Vector3.Angle is unsigned (0 to 180 degrees). The sign is negative when the accessory's
        // world x is below the centre's: at 90 degrees on that side, angle becomes -90, and
        // LateUpdate turns rotationHolder the negative way.
        angle = Vector3.Angle(accessoriesToCenter, cameraToCenter);

        float val1 = accessTran.position.x;
        float val2 = center.transform.position.x;

        if(val1 < val2){
            angle *= -1; 
        }
        return angle;
    }

    public bool CanSetAccessories(RaycastHit hit){
        // Looks up the hit triangle's three vertex indices in the collider mesh, then finds the
        // submesh that holds that exact index triple. A hit without a MeshCollider or mesh is
        // refused.
        int primIndex = hit.triangleIndex;
        MeshCollider mc = hit.collider as MeshCollider;
        if (mc==null || mc.sharedMesh==null)
            return false;
 
        Mesh mesh = mc.sharedMesh;
        int subMeshIndex=-1;
 
        int i1 = mesh.triangles[primIndex*3];
        int i2 = mesh.triangles[primIndex*3 + 1];
        int i3 = mesh.triangles[primIndex*3 + 2];
 
        for(int i=0; i<mesh.subMeshCount; i++){
            int[] tris = mesh.GetTriangles(i);
            for(int j=0; j<tris.Length; j+=3) {
                if (tris[j]==i1 && tris[j+1]==i2 && tris[j+2]==i3) {
                    subMeshIndex = i;
                    break;
                }
            }
        }
 
        // The submesh index selects the renderer's shared material. Only these six exact material
        // names allow placement, so a copy whose name has " (Instance)" appended is refused.
        Material mat = mc.GetComponent<Renderer>().sharedMaterials[subMeshIndex];
        bool canSpawn = false;
        switch (mat.name){
            case "Heel":
                canSpawn = true;
                break;
            case "Outside":
                canSpawn = true;
                break;
            case "Accessory":
                canSpawn = true;
                break;
            case "ShoeHeelMaterial":
                canSpawn = true;
                break;
            case "ShoeOutsideMaterial":
                canSpawn = true;
                break;
            case "ShoeAccessoryMaterial":
                canSpawn = true;
                break;
        }
        return canSpawn;
    }

    public void DisableAccessoriesSelection(bool disable){
        // Sets the flag that LateUpdate checks before any picking or placing.
        disableSelection = disable;
    }

    public GameObject CreateAccessories(int id){
        GameObject accessories = null;
        // Called before the change, as in the other methods that modify accessories.
        GlobalVariables.currentShoe.DeleteRefToRightLeft();
        Accessories accessoriesInfo = null;
        // With no type set, both lists are searched. A rhinestone with the same id overrides a
        // ribbon match, because the second loop always runs. The matching type is then stored in
        // typeOfAccessories.
        if (typeOfAccessories == string.Empty){
            foreach(Accessories ribban in GlobalVariables.listOfRibbons){
                if (id == ribban.id){
                    accessoriesInfo = ribban;
                    typeOfAccessories = "ribbons";
                    break;
                }
            }
            foreach(Accessories stone in GlobalVariables.listOfRhinestones){
                if (id == stone.id){
                    accessoriesInfo = stone;
                    typeOfAccessories = "rhinestones";
                    break;
                }
            }
        }else if (typeOfAccessories == "ribbons"){
            foreach(Accessories ribban in GlobalVariables.listOfRibbons){
                if (id == ribban.id){
                    accessoriesInfo = ribban;
                    break;
                }
            }
        }else{
            foreach(Accessories stone in GlobalVariables.listOfRhinestones){
                if (id == stone.id){
                    accessoriesInfo = stone;
                    break;
                }
            }
        }
        // If no id matches, null is returned and nothing is instantiated; callers check for null.
        if(accessoriesInfo != null){
            // The template is the child of Decorations named like the accessory. The clone is
            // tagged with the id, name and type that selection later reads back.
            GameObject accSource = GameObject.Find("ShoeStandScene").transform.FindChild("RotationHolder").FindChild("Decorations").FindChild(accessoriesInfo.name).gameObject;
            GameObject created = GameObject.Find("ShoeStandScene").transform.FindChild("RotationHolder").FindChild("Decorations").FindChild("Created").gameObject;
            accessories = GameObject.Instantiate(accSource);
            accessories.GetComponent<AccessoriesDescription>().idOfAccessoires = id;
            accessories.GetComponent<AccessoriesDescription>().name = accessoriesInfo.name;
            accessories.GetComponent<AccessoriesDescription>().typeOfAccessories = typeOfAccessories;
            
            List<GameObject> accList = new List<GameObject>(GlobalVariables.currentShoe.accessories.Keys);
            // Ribbons mark the shoe as having accessory material. Other accessories get
            // diamondMaterial, coloured through idOfColor with white as the fallback.
            if (typeOfAccessories == "ribbons"){
                GlobalVariables.currentShoe.hasAccessoryMat = true;
            }
            if (typeOfAccessories != "ribbons"){
                Color col = Color.white;
                foreach(MaterialColor colorFromList in GlobalVariables.listOfColors){
                    if (accessoriesInfo.idOfColor == colorFromList.id){
                        col = colorFromList.color;
                        break;
                    }
                }
                accessories.transform.GetChild(0).GetComponent<Renderer>().material = diamondMaterial;
                accessories.transform.GetChild(0).GetComponent<Renderer>().material.SetColor("_BaseColor",col);
            }
            accessories.name = accSource.name;
            // The suffix is one above the highest suffix already under Created for this template,
            // or 0 when there is none. For example, Star_0 and Star_1 give Star_2, and no match
            // gives Star_0. The clone is not parented yet, so it is not counted.
            int num = -1;
            foreach(Transform acc in created.transform){
                string[] splitedName = acc.name.Split('_');
                if (splitedName[0] == accSource.name){
                    int value = int.Parse(splitedName[1]);
                    if (num < value){
                        num = value;
                    }
                }
                    
            }
            if (num == -1){
                num = 0;
            }else{
                num++;
            }
            
            accessories.name = accessories.name +"_"+num;
            // The object is parented but not added to the dictionary; ChangeAccesoriesPosition
            // registers it when it is placed.
            accessories.transform.parent = created.transform;
            
            accessories.transform.GetChild(0).GetComponent<Animation>().Play("AccessoriesShow");
        }

        return accessories;
    }

    public void DisableRotation(bool disable){
        // Sets the flag on the model rotation script directly.
        rotationOfModelScript.disableRotationOfModel = disable;
    }

    public void RefreshScrollHolder(string typeOfAccessories){

        // Rebuilds only when forced by refresh or when the type differs from the stored one, and
        // it stores the new type.
        if (refresh || this.typeOfAccessories != typeOfAccessories){
            this.typeOfAccessories = typeOfAccessories;
            GameObject uiCanvas = GameObject.Find("UiCanvasMainMenu");
            GameObject scroll = uiCanvas.transform.FindChild("BuildMode3.5").FindChild("SCROLLholder").FindChild("ScrollMesh").FindChild("Scroll").gameObject;
            // Every list child whose name contains NATIVE is first passed to the native ad
            // manager's SetNativeAdBtn.
            foreach(Transform par in scroll.transform){
                if(par.name.Contains("NATIVE")){
                    FacebookNativeManager.Instance.SetNativeAdBtn(par.gameObject);
                }
            }
            // Destroys every child except the AccessoriesButton template, which stays as the
            // prefab. Destroy runs at the end of the frame, so RefreshSelect calls in the same
            // frame still find the old children.
            foreach(Transform par in scroll.transform){
                if(par.gameObject.name != "AccessoriesButton"){
                    Object.DestroyObject(par.gameObject);
                }
            }
            GameObject accessoriesPrefab = scroll.transform.FindChild("AccessoriesButton").gameObject;
            // Buttons are counted from 1, and an ad is requested after every stepForNativeAds-th
            // button. With a step of 4, ads follow buttons 4, 8 and 12. A step of 0 would throw on
            // the modulo.
            int index = 1;
            if (typeOfAccessories == "ribbons"){

            foreach(Accessories accessories in GlobalVariables.listOfRibbons){
                

                    GameObject newAccessoriesMenuButton = GameObject.Instantiate(accessoriesPrefab);
                    Color col = Color.white;
                    // Ribbon icons stay white, and a ribbon with no sprite of its name keeps the
                    // template image.
                    if (ribboneSprites.ContainsKey(accessories.name))
                    {
                        newAccessoriesMenuButton.transform.FindChild("Access").GetComponent<Image>().sprite = ribboneSprites[accessories.name];
                        newAccessoriesMenuButton.transform.FindChild("Access").GetComponent<Image>().color = col;
                    }
                    newAccessoriesMenuButton.SetActive(true);
                    // RefreshSelect reads the "Ribbons" or "RhineStones" prefix before '_' to
                    // decide which module button to update.
                    newAccessoriesMenuButton.name = "Ribbons_" + accessories.id;
                    newAccessoriesMenuButton.GetComponent<ScrollItem>().SetAccessories(accessories);
                    newAccessoriesMenuButton.transform.SetParent(scroll.transform);
                    newAccessoriesMenuButton.transform.localScale = new Vector3(1,1,1);
                    
                    if(index%GlobalVariables.stepForNativeAds == 0){
                        GameObject native = FacebookNativeManager.Instance.GetNativeAd();
                        if(native!=null){
                            native.GetComponent<LayoutElement>().minHeight = 150;
                            native.GetComponent<LayoutElement>().minWidth = 286;
                            native.transform.SetParent(scroll.transform);
                            native.transform.localScale = new Vector3(1,1,1);
                        }
                    }
                    index++;
                }
            }else{
                foreach(Accessories accessories in GlobalVariables.listOfRhinestones){
                    

                    GameObject newAccessoriesMenuButton = GameObject.Instantiate(accessoriesPrefab);
                    Color col = Color.white;
                    // Rhinestone icons take the colour from idOfColor, or white when the id is not
                    // in listOfColors.
                    foreach(MaterialColor colorFromList in GlobalVariables.listOfColors){
                        if (accessories.idOfColor == colorFromList.id){
                            col = colorFromList.color;
                            break;
                        }
                    }
                    if (rhineStonesSprites.ContainsKey(accessories.name))
                    {
                        newAccessoriesMenuButton.transform.FindChild("Access").GetComponent<Image>().sprite = rhineStonesSprites[accessories.name];
                        newAccessoriesMenuButton.transform.FindChild("Access").GetComponent<Image>().color = col;
                    }
                    newAccessoriesMenuButton.SetActive(true);
                    newAccessoriesMenuButton.name = "RhineStones_" + accessories.id;
                    newAccessoriesMenuButton.GetComponent<ScrollItem>().SetAccessories(accessories);
                    newAccessoriesMenuButton.transform.SetParent(scroll.transform);
                    newAccessoriesMenuButton.transform.localScale = new Vector3(1,1,1);

                    if(index%GlobalVariables.stepForNativeAds == 0){
                        GameObject native = FacebookNativeManager.Instance.GetNativeAd();

                        if(native!=null){
                            native.GetComponent<LayoutElement>().minHeight = 150;
                            native.GetComponent<LayoutElement>().minWidth = 286;
                            native.transform.SetParent(scroll.transform);
                            native.transform.localScale = new Vector3(1,1,1);
                        }
                    }
                    index++;
                }
            }
            // A later call with the same type then skips the rebuild.
            refresh = false;
        }
    }

    public void RefreshSelect(){
        GameObject uiCanvas = GameObject.Find("UiCanvasMainMenu");
        GameObject scroll = uiCanvas.transform.FindChild("BuildMode3.5").FindChild("SCROLLholder").FindChild("ScrollMesh").FindChild("Scroll").gameObject;
        foreach(Transform par in scroll.transform){
            // Skips the template and ad entries, because only real items carry a ScrollItem with
            // an accessory.
            if(par.gameObject.name != "AccessoriesButton" && !par.gameObject.name.Contains("NATIVE")){

                // Every item whose accessory id equals idOfAccessories is highlighted. For a
                // match, rhinestones copy the sprite and colour to module button 1, and ribbons
                // copy only the sprite to button 2; the other button returns to its start image.
                if(par.gameObject.GetComponent<ScrollItem>().currentAccessories.id == idOfAccessories){
                    par.FindChild("Selected").GetComponent<Image>().enabled = true;
                    Image selectedModel1 =  GameObject.Find("UiCanvasMainMenu").transform.FindChild("BuildMode3.5").FindChild("ModulsButton1").FindChild("Selected").GetComponent<Image>(); 
                    Image selectedModel2 =  GameObject.Find("UiCanvasMainMenu").transform.FindChild("BuildMode3.5").FindChild("ModulsButton2").FindChild("Selected").GetComponent<Image>(); 
                    if (par.name.Split('_')[0] == "RhineStones"){
                        selectedModel1.sprite = par.FindChild("Access").GetComponent<Image>().sprite;
                        selectedModel1.color = par.FindChild("Access").GetComponent<Image>().color;
                        selectedModel1.enabled = true;
                        GameObject.Find("UiCanvasMainMenu").transform.FindChild("BuildMode3.5").FindChild("ModulsButton1").FindChild("StartImage").gameObject.SetActive(false);
                    }else{
                        GameObject.Find("UiCanvasMainMenu").transform.FindChild("BuildMode3.5").FindChild("ModulsButton1").FindChild("StartImage").gameObject.SetActive(true);
                        selectedModel1.enabled = false;
                    }
                    if (par.name.Split('_')[0] == "Ribbons"){
                        selectedModel2.sprite = par.FindChild("Access").GetComponent<Image>().sprite;
                        selectedModel2.enabled = true;
                        GameObject.Find("UiCanvasMainMenu").transform.FindChild("BuildMode3.5").FindChild("ModulsButton2").FindChild("StartImage").gameObject.SetActive(false);
                    }else{
                         GameObject.Find("UiCanvasMainMenu").transform.FindChild("BuildMode3.5").FindChild("ModulsButton2").FindChild("StartImage").gameObject.SetActive(true);
                         selectedModel2.enabled = false;
                    }
                }else{
                    // Items that do not match are unhighlighted. If no item matches, the module
                    // buttons keep their state.
                    par.FindChild("Selected").GetComponent<Image>().enabled = false;
                }
            }
        }
    }

    public bool FindAccessories(){
        RaycastHit hit = new RaycastHit();
        // Accessory colliders sit on a child, so the parent is taken as the accessory root,
        // matching the GetChild(0) renderer used elsewhere.
        if (Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, accessoriesLayer)){
            currentAccessories = hit.collider.transform.parent.gameObject;
            lastSelectedAccess = currentAccessories;
            // A hit changes the selection, picker type, highlight and scale slider and zooms in.
            // Every call has these side effects, even when it is used only as a test.
            idOfAccessories = currentAccessories.GetComponent<AccessoriesDescription>().idOfAccessoires;
            RefreshScrollHolder(currentAccessories.GetComponent<AccessoriesDescription>().typeOfAccessories);
            RefreshSelect();
            scaleSlider.value = lastSelectedAccess.transform.localScale.x;
            Zoom(true);
            return true;
        }
        return false;
    }

    public bool DisableRotation(Vector3 rayVector){
        // True when the ray through the given screen point hits the model layer. It also
        // overwrites the shared hit field.
        if (Physics.Raycast(camera.ScreenPointToRay(rayVector), out hit, Mathf.Infinity, modelLayer)){
            return true;
        }
        return false;
    }

    public void ChangeAccesoriesPosition(RaycastHit hit){
        GlobalVariables.currentShoe.DeleteRefToRightLeft();
        // The old entry is removed and re-added, so its value always names the part hit last.
        // Dictionary.Add would throw on an existing key without that removal.
        if (GlobalVariables.currentShoe.accessories.Count != 0 && currentAccessories != null){
            GlobalVariables.currentShoe.accessories.Remove(currentAccessories);
        }
        if (currentAccessories != null){
            // The accessory sits 0.005 units out along the surface normal, with its forward
            // pointing into the surface.
            currentAccessories.transform.position = hit.point + hit.normal * 0.005f;
            currentAccessories.transform.forward = -hit.normal;
            // The host object's name recorded here is what ClearAccessoriesWithList matches when
            // parts are swapped.
            GlobalVariables.currentShoe.accessories.Add(currentAccessories, hit.transform.gameObject.name);
        }
        
    }

    public void RemoveAccessoriesForBShoe(BackShoe bShoe, BackShoe newBShoe, FrontShoe fShoe){
        if (GlobalVariables.currentShoe.accessories.Count != 0){
            List<string> list1 = new List<string>();
            List<string> list2 = new List<string>();
             
            // Builds part object names as objectName + heightOfHeels + "Back" + part; for example
            // X, HighHeels and 01 give XHighHeelsBack01. list1 holds the new back shoe's names and
            // list2 the old one's.
            foreach(string part in newBShoe.listPart){
                string name = newBShoe.objectName + GlobalVariables.currentShoe.heightOfHeels+"Back"+part;
                list1.Add(name);
            }
            foreach(string part in bShoe.listPart){
                string name = bShoe.objectName+ GlobalVariables.currentShoe.heightOfHeels+"Back"+part;
                list2.Add(name);
            }
            // Side middle pieces are named from the front shoe and are added when the back shoe
            // uses that side.
            if (newBShoe.middleRight){
                string name = fShoe.objectName + GlobalVariables.currentShoe.heightOfHeels+"SideRight"+fShoe.middleName+"-Out";
                list1.Add(name);
            }
            if (newBShoe.middleLeft){
                string name = fShoe.objectName + GlobalVariables.currentShoe.heightOfHeels+"SideLeft"+fShoe.middleName+"-Out";
                list1.Add(name);
            }
            if (bShoe.middleRight){
                string name = fShoe.objectName + GlobalVariables.currentShoe.heightOfHeels + "SideRight" + fShoe.middleName + "-Out";
                list2.Add(name);
            }
            if (bShoe.middleLeft){
                string name = fShoe.objectName + GlobalVariables.currentShoe.heightOfHeels + "SideLeft" + fShoe.middleName + "-Out";
                list2.Add(name);
            }
            // Keeps the old names that are missing from the new set; for example, old {A, B} and
            // new {B, C} leave {A}. Accessories on those parts are then destroyed.
            List<string> result = RemoveSameElements(list1, list2);
            ClearAccessoriesWithList(result);
        }
    }

    public void RemoveAccessoriesForFShoe(FrontShoe oldFShoe, FrontShoe newFShoe, bool fromBoot){
        if (GlobalVariables.currentShoe.accessories.Count != 0){  
            List<string> list1 = new List<string>();
            List<string> list2 = new List<string>();
            // With fromBoot, the "Front" infix is left out of the listPart names. Middle parts
            // below always include it.
            foreach(string part in newFShoe.listPart){
                string name;
                if (fromBoot){
                    name = newFShoe.objectName + GlobalVariables.currentShoe.heightOfHeels+part;
                }else{
                    name = newFShoe.objectName + GlobalVariables.currentShoe.heightOfHeels+"Front"+part;    
                }
                
                list1.Add(name);
            }
            foreach(string part in oldFShoe.listPart){
                string name;
                if (fromBoot){
                    name= oldFShoe.objectName + GlobalVariables.currentShoe.heightOfHeels+part;
                }else{
                    name= oldFShoe.objectName + GlobalVariables.currentShoe.heightOfHeels+"Front"+part;
                }
                
                list2.Add(name);
            }
            foreach(string part in newFShoe.listPartMiddle){
                string name = newFShoe.objectName + GlobalVariables.currentShoe.heightOfHeels+"Front"+part;
                list1.Add(name);
            }
            foreach(string part in oldFShoe.listPartMiddle){
                string name= oldFShoe.objectName + GlobalVariables.currentShoe.heightOfHeels+"Front"+part;
                list2.Add(name);
            }

            List<string> result = RemoveSameElements(list1, list2);
            ClearAccessoriesWithList(result);
        }
    }

    public void RemoveAccessoriesForFSole(FrontSole oldFSole, FrontSole newFSole, BackSole bSole){
        if (GlobalVariables.currentShoe.accessories.Count != 0){  
            List<string> list1 = new List<string>();
            List<string> list2 = new List<string>();
            Debug.Log("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
            // The naming for new-sole parts depends on whether the old sole is a platform and
            // whether heels are HighHeels. An old platform with HighHeels contributes an empty
            // name.
            foreach(string part in newFSole.listPart){
                string name;
                if (oldFSole.isPlatform){
                    if (GlobalVariables.currentShoe.heightOfHeels == "HighHeels"){
                        name = string.Empty;
                    }else{
                        name = newFSole.objectName + GlobalVariables.currentShoe.heightOfHeels+"Front"+part;    
                    }
                    
                }else{
                    if (GlobalVariables.currentShoe.heightOfHeels == "HighHeels"){
                        name = newFSole.objectName+"Platform" + GlobalVariables.currentShoe.heightOfHeels+part;
                    }else{
                         name = string.Empty;
                        name = newFSole.objectName + GlobalVariables.currentShoe.heightOfHeels+part;
                    }
                    
                }
                
                list1.Add(name);
            }
            
            // Old-sole names depend on whether the new sole is a platform. A non-platform new sole
            // with HighHeels adds two names per part: the front part and the back sole's first
            // part.
            foreach(string part in oldFSole.listPart){
                string name;
                if (newFSole.isPlatform){
                    if (GlobalVariables.currentShoe.heightOfHeels == "HighHeels"){
                         name= oldFSole.objectName + GlobalVariables.currentShoe.heightOfHeels+"Front"+part;
                    }else{
                        name = oldFSole.objectName + GlobalVariables.currentShoe.heightOfHeels+"Front"+part;
                    }
                    
                }else{
                    if (GlobalVariables.currentShoe.heightOfHeels == "HighHeels"){
                       name = oldFSole.objectName+ GlobalVariables.currentShoe.heightOfHeels+"Front"+part;
                       list2.Add(name);
                      name = bSole.objectName + GlobalVariables.currentShoe.heightOfHeels + "Back" + bSole.listPart[0];
                        
                    }else{
                       name = string.Empty;
                        name= oldFSole.objectName + GlobalVariables.currentShoe.heightOfHeels +part;
                    }
                     
                    
                }

                list2.Add(name);
            }
           List<string> result = new List<string>();
           // For a new sole with id -3, the difference is skipped and only this single literal
           // part name is cleared.
           if(newFSole.id == -3){
               result.Add("ShoeBottomPlatformMediumHeels01");
           }else{
               result = RemoveSameElements(list1, list2);
           }
            
            ClearAccessoriesWithList(result);
        }
    }

    public void RemoveAccessoriesForBSole(BackSole oldBSole, BackSole newBSole, FrontSole fSole){
        if (GlobalVariables.currentShoe.accessories.Count != 0){
            List<string> list1 = new List<string>();
            List<string> list2 = new List<string>();
            // New back-sole names use the back-sole object with "Back" under HighHeels. Otherwise
            // they use "Front", with the front-sole object when the front sole is not a platform.
            foreach(string part in newBSole.listPart){
                string name;
                if (fSole.isPlatform){
                    if (GlobalVariables.currentShoe.heightOfHeels == "HighHeels"){
                        name = newBSole.objectName+GlobalVariables.currentShoe.heightOfHeels+"Back"+part;
                    }else{
                        name = newBSole.objectName+GlobalVariables.currentShoe.heightOfHeels+"Front"+part;    
                    }
                    
                }else{
                    if (GlobalVariables.currentShoe.heightOfHeels == "HighHeels"){
                         name = newBSole.objectName+GlobalVariables.currentShoe.heightOfHeels+"Back"+part;
                    }else{
                         name = fSole.objectName+GlobalVariables.currentShoe.heightOfHeels+"Front"+part;
                    }
                     
                }
                
                list1.Add(name);
            }
            // Old back-sole names follow the same choice of platform and heel height, but with
            // their own patterns. The difference then clears accessories on parts that disappear.
            foreach(string part in oldBSole.listPart){
                string name;
                if (fSole.isPlatform){
                    if (GlobalVariables.currentShoe.heightOfHeels == "HighHeels"){
                        name= oldBSole.objectName+ GlobalVariables.currentShoe.heightOfHeels+"Back"+part;
                    }else{
                       name= oldBSole.objectName+ GlobalVariables.currentShoe.heightOfHeels+part; 
                    }
                    
                }else{
                    if (GlobalVariables.currentShoe.heightOfHeels == "HighHeels"){
                       name = fSole.objectName+ GlobalVariables.currentShoe.heightOfHeels+"Front"+part;
                    }else{
                       name= fSole.objectName+ GlobalVariables.currentShoe.heightOfHeels+"Front"+part; 
                    }
                    
                }

                list2.Add(name);
            }

            List<string> result = RemoveSameElements(list1, list2);
            ClearAccessoriesWithList(result);
        }
    }

    public List<string> RemoveSameElements(List<string> list1, List<string> list2){
        // Changes list2 in place and returns it. Every list2 entry equal to any list1 entry is
        // removed, including repeats: list1 {A} and list2 {A, B, A} give {B}.
        for(int i =0 ; i < list1.Count; i++){
                string currentElement = list1[i];
                for(int j=0; j < list2.Count; j++){
                    string currentElement2 = list2[j];
                    if (currentElement == currentElement2){
                        list2.Remove(currentElement);
                        // Stepping j back keeps the loop on the element that shifted into the
                        // freed slot. List.Remove removes the first equal entry, and that is the
                        // one at j, because earlier matches are already gone.
                        j--;
                    }
                }
            }
        return list2;
    }

    public void ClearAccessoriesWithList(List<string> list){
        foreach (string par in list){
            Debug.Log("NAME "+ par);
            // A fresh key copy is taken for each name, because matching entries are removed inside
            // the loop.
            List<GameObject> accList = new List<GameObject>(GlobalVariables.currentShoe.accessories.Keys);
            
            foreach(GameObject acc in accList){
                // Each accessory whose recorded host part equals the name is destroyed and dropped
                // from the dictionary.
                if (GlobalVariables.currentShoe.accessories[acc] == par){
                    Object.DestroyObject(acc);
                    GlobalVariables.currentShoe.accessories.Remove(acc);   
                    }
            }
        }
    }

    public void ClearAllAccesories(){
        // Tolerates a null or empty dictionary. Otherwise it destroys every accessory object and
        // empties the dictionary, leaving the selection and UI state unchanged.
        if(GlobalVariables.currentShoe.accessories !=null && GlobalVariables.currentShoe.accessories.Count != 0){
            List<GameObject> accList = new List<GameObject>(GlobalVariables.currentShoe.accessories.Keys);
            foreach(GameObject par in accList){
                Object.DestroyObject(par);
            }
            GlobalVariables.currentShoe.accessories.Clear();
        }
    }
}
