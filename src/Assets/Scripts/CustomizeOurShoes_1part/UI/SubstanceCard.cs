/*
 * A card in a scrolling carousel of substance materials. Its number is an unbounded position that
 * the setter maps onto the material list of the group MaterialMenager has selected: Sole, Metal or
 * OtherParts. The setter passes the chosen material's id to the SubstanceItem child and raises the
 * SubstanceCardsManager's start or end stop. It also hides the card when the number falls outside
 * 0 to count-1. Awake finds the manager and the SubstanceItem, and SetStartNum reads the first
 * number from the object name.
 */
using UnityEngine;
using System.Collections.Generic;

public class SubstanceCard : MonoBehaviour {
    public int myCurrentCardNum = -1; //moja pozicija

    public ProceduralMaterial MAT;
    List<ProceduralMaterial> listOfProcMat;
    
    public SubstanceItem loadItem;
    public MaterialMenager materialMenagerScript;
    private SubstanceCardsManager substanceCardsManagerSript;
    
    /// <summary>
    /// The setter uses the manager and loadItem, which Awake fills, so it must not run before
    /// Awake.
    /// </summary>
    public int MyCurrentCardNum {
        get {
            return myCurrentCardNum;
        }
        set {
            int lastNum = myCurrentCardNum;
            myCurrentCardNum = value;

            // Looked up here as well as in Start, because SetStartNum can run the setter before
            // Start.
            if(materialMenagerScript == null)
            {
                materialMenagerScript = GameObject.Find("ShoeStandScene").transform.FindChild("HolderCamera").FindChild("SceneCamera").gameObject.GetComponent<MaterialMenager>();
            }

            int realSolesIndex = 0;
            int numberOfMaterials = 0;

            // Any other group name leaves numberOfMaterials at 0.
            if (materialMenagerScript.groupName == "Sole")
            {
                numberOfMaterials = GlobalVariables.listOfMaterialsForSole.Count;
            }
            if (materialMenagerScript.groupName == "Metal")
            {
                numberOfMaterials = GlobalVariables.listOfMaterialsForMetal.Count;
            }
            if (materialMenagerScript.groupName == "OtherParts")
            {
                numberOfMaterials = GlobalVariables.listOfMaterialsForOtherParts.Count;
            }


            if (myCurrentCardNum < 0)
            {
                substanceCardsManagerSript.startStop = true;
                // Negative numbers wrap from the end of the list. Example with 5 materials: -2
                // gives 5-2 = 3, and -5 gives 5-0 = 5, which the check below turns into 0.
                realSolesIndex = numberOfMaterials - ((Mathf.Abs(myCurrentCardNum) % numberOfMaterials));
            }

            if (myCurrentCardNum > 0 && numberOfMaterials > 0)  // negativni brojevi sprecavaju listanje
            {
                if (myCurrentCardNum >= numberOfMaterials)
                {
                    substanceCardsManagerSript.endStop = true;
                }
                // Example with 5 materials: 7 raises endStop and maps to 7%5 = 2.
                realSolesIndex = Mathf.Abs(myCurrentCardNum) % numberOfMaterials;
            }
        
            // 0 and every multiple of the count map to the first material.
            if (myCurrentCardNum == 0 || (numberOfMaterials > 0 && Mathf.Abs(myCurrentCardNum) % numberOfMaterials == 0))
            {
                realSolesIndex = 0;
            }
            

            if (materialMenagerScript.groupName == "Sole")
            {
                loadItem.SetSaveItem(GlobalVariables.listOfMaterialsForSole[realSolesIndex].id);
            }
            if (materialMenagerScript.groupName == "Metal")
            {
                loadItem.SetSaveItem(GlobalVariables.listOfMaterialsForMetal[realSolesIndex].id);
            }
            if (materialMenagerScript.groupName == "OtherParts")
            {
                loadItem.SetSaveItem(GlobalVariables.listOfMaterialsForOtherParts[realSolesIndex].id);
            }
            
            // A card outside the real range still loads a wrapped material, but it is made
            // invisible and its collider is turned off, so it cannot be clicked. Selected0 is
            // switched off only in this branch.
            if (myCurrentCardNum < 0 || myCurrentCardNum >= numberOfMaterials)
            {
                transform.GetChild(0).GetComponent<Renderer>().enabled = false;
                transform.GetChild(0).GetComponent<Collider>().enabled = false;
                
                transform.GetChild(0).FindChild("Selected0").GetComponent<Renderer>().enabled = false;
                
                transform.GetChild(0).FindChild("Price").GetComponent<Renderer>().enabled = false;
                transform.GetChild(0).FindChild("Price").GetChild(0).GetComponent<Renderer>().enabled = false;
                
                transform.GetChild(0).FindChild("PriceIOS").GetComponent<Renderer>().enabled = false;


            }
            else
            {
                transform.GetChild(0).GetComponent<Renderer>().enabled = true;
                transform.GetChild(0).GetComponent<Collider>().enabled = true;

                transform.GetChild(0).FindChild("Price").GetComponent<Renderer>().enabled = true;
                transform.GetChild(0).FindChild("Price").GetChild(0).GetComponent<Renderer>().enabled = true;
                
                transform.GetChild(0).FindChild("PriceIOS").GetComponent<Renderer>().enabled = true;

            }
        }
    }


	void Awake () {
        // The card must be a direct child of the object that holds SubstanceCardsManager.
        substanceCardsManagerSript = transform.parent.gameObject.GetComponent<SubstanceCardsManager>();
        SetSubstance();
	}
    void Start() {
        materialMenagerScript = GameObject.Find("ShoeStandScene").transform.FindChild("HolderCamera").FindChild("SceneCamera").gameObject.GetComponent<MaterialMenager>();
    }


    public void RefreshSelection()
    {
        loadItem.RefreshSelection();
    }
    
    public void SetSubstance () 
    {
        loadItem = null;
        loadItem = transform.FindChild("ThumbTexture").GetComponent<SubstanceItem>();
    }

    public void SetLanguage () 
    {
        if (loadItem == null)
        {
            SetSubstance();
        }
        // The coroutine is started by name on the SubstanceItem. If Awake has not filled loadItem
        // yet, it is looked up first.
        loadItem.GetComponent<SubstanceItem>().StartCoroutine("SetLanguage");
    }

	public void SetStartNum (float wait) {
        // The field is reset directly, without the setter. The setter then runs with the number
        // after the first underscore in the name, so "Card_4" gives 4. A name with no underscore
        // or no integer there throws.
        myCurrentCardNum = -1;
        string[] namesBuffers = gameObject.name.Split(new string[] { "_" }, System.StringSplitOptions.None);
        MyCurrentCardNum = int.Parse(namesBuffers[1]); 
    }

}
