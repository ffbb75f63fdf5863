/*
 * Keeps a pool of up to maxBtns native ad objects under this transform and fills the menu ad
 * holders from prefabs. Update initialises everything once, after a level load and a non-empty
 * placement ID. The pool gains one new ad every 5 seconds until full, and both the pool and the
 * canvas ads are refreshed every 60 seconds. Ads enter the pool through SetNativeAdBtn;
 * GetNativeAd hands out and removes a random one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class FacebookNativeManager : MonoBehaviour {

	public GameObject refToBtn;
	List<GameObject> poolOfBtns;
	int maxBtns = 10;
	private static FacebookNativeManager manager;


	public static FacebookNativeManager Instance
	{
		get
		{
			// The lookup is lazy and returns null if no FacebookNativeManager exists in the scene.
			if(manager == null)
			{
				manager =FindObjectOfType(typeof(FacebookNativeManager)) as FacebookNativeManager;
			}
			return manager;
		}
	}

	int id = 0;

	string placement_Id = string.Empty;
	void Start () {

		DontDestroyOnLoad (this.gameObject);
		poolOfBtns = new List<GameObject>();


	}


	public bool IsEmptyPool(){
		if (poolOfBtns.Count == 0) {
			return true;
		}
		return false;
	}

	void OnLevelWasLoaded(int l){
		Debug.Log ("OnLevelWasLoaded " + l);
		// Entering a level enables the one-time initialisation in Update.
		inMainManu = true;
	}




	void Initialize(string id){
		
		placement_Id = id;
		UpdatePool ();
		CreateNativeAd ();
		StartCoroutine (UpdatePoolCorutine());
		StartCoroutine(IntervalUpdateAds ());
		UpdateCanasAds ();
	}



	public void UpdateCanasAds(float sec){
		StartCoroutine (UpdateCanasAdsCor (sec));
	}

	IEnumerator UpdateCanasAdsCor(float s){


		yield return new WaitForSeconds (s);
		UpdateCanasAds ();
	}

	IEnumerator IntervalUpdateAds(){
		yield return new WaitForSeconds (60);
		UpdateCanasAds ();
		StartCoroutine (IntervalUpdateAds());
	}



	public void UpdateCanasAds(){
		Debug.Log ("UpdateCanasAds");
		MenuManager menuManager = GameObject.Find ("UiCanvasMainMenu").GetComponent<MenuManager> ();
		CreateAddInMenu (menuManager.nativePrefabMainMenu,menuManager.nativeHolderMainMenu.transform);
		CreateAddInMenu (menuManager.nativePrefabChooseHeels,menuManager.nativeHolderChooseHeels.transform);
		CreateAddInMenu (menuManager.nativePrefabInApp,menuManager.nativeHolderInApp.transform);
		CreateAddInMenu (menuManager.nativePrefabOptions,menuManager.nativeHolderOptions.transform);
		CreateAddInMenu (menuManager.nativePrefabShare,menuManager.nativeHolderShare.transform);
	}

	/// <summary>
	/// Only a holder with no children is filled, so repeated refreshes never stack ads; the prefab
	/// must carry NativeAdTestCanvas.
	/// </summary>
	void CreateAddInMenu(GameObject adPrefab, Transform root){
		if (root != null && adPrefab != null) {
			if (root.transform.childCount == 0) {
				Debug.Log ("CreateAddInMenu");

				GameObject newBtn;
				newBtn = Instantiate (adPrefab);
				newBtn.transform.SetParent (root);

				newBtn.GetComponent<NativeAdTestCanvas> ().SetId (placement_Id);
				newBtn.transform.localScale = Vector3.one;
				newBtn.transform.localPosition = Vector3.zero;

				newBtn.gameObject.SetActive (true);

			}

		}
	}

	public void SetPlacementID(string id){
		placement_Id = id;
	}

	bool inMainManu;
	bool initialized;
	// Update is called once per frame
	void Update () {

		if (inMainManu) {
			if (placement_Id != string.Empty) {
				// initialized keeps Initialize from running again and starting duplicate
				// coroutines.
				if (!initialized) {
					Initialize (placement_Id);
					initialized = true;
				}
			}
		}




	
	}

	/// <summary>
	/// Refreshes the pool every 60 seconds by starting a fresh copy of itself.
	/// </summary>
	IEnumerator UpdatePoolCorutine(){
		yield return new WaitForSeconds (60);
		UpdatePool ();
		StopCoroutine ("UpdatePoolCorutine");
		StartCoroutine (UpdatePoolCorutine ());
	}


	void CreateNativeAd()
	{
		GameObject newBtn;
		newBtn = Instantiate (refToBtn);
		// The rising id gives each ad a unique name, which SetNativeAdBtn and DeleteNativeAD match
		// on.
		newBtn.name = "NATIVE_"+id;
		newBtn.transform.SetParent (this.transform);
		NativeAdTest newBtnScript = newBtn.GetComponent<NativeAdTest> ();
		newBtnScript.InitializeAD (placement_Id);
		id++;
	}


	public void UpdatePool()
	{
		// Stopping by name first keeps only one refill loop running.
		StopCoroutine ("UpdatePoolOneByOne");
		StartCoroutine ("UpdatePoolOneByOne");
	}


	IEnumerator UpdatePoolOneByOne()
	{
		int i = 0;
		// The bound is recomputed on each pass. Example: with 7 pooled, one ad is made; if the
		// pool grows to 8, i=1 < 2 makes another; at 9, i=2 < 1 fails, so only 2 are made.
		while(i < maxBtns - poolOfBtns.Count)
		{
			yield return new WaitForSeconds(5f);
			CreateNativeAd();
			i++;
		}
	}


	public void SetNativeAdBtn(GameObject newBtn)
	{
		newBtn.transform.SetParent (this.transform);
		newBtn.transform.localPosition = Vector3.zero;
		newBtn.SetActive (false);
		bool isCopy = false;
		// An ad whose name is already in the pool is reparented and hidden but not added a second
		// time.
		foreach (GameObject item in poolOfBtns) {
			if (newBtn != null) {
				if (item.name == newBtn.name) {
					isCopy = true;
				}
			}
		}
		if (isCopy == false) {
			poolOfBtns.Add (newBtn);
		}





	}

	public void DeleteNativeAD(string nameOfAd)
	{
		Debug.Log ("NAME OF ADD DDDDDDDDDDDDDDDDD " + nameOfAd);

		int indexToDelete = -1;
		// The last entry with a matching name is removed, then entries already destroyed (Unity
		// null) are purged.
		for (int i = 0; i < poolOfBtns.Count; i++) {
			if (poolOfBtns [i] != null) {
				if (poolOfBtns [i].name == nameOfAd) {
					indexToDelete = i;
				}
			}

		}
		if (indexToDelete != -1) {
			poolOfBtns.RemoveAt (indexToDelete);
		}


		for (int i = poolOfBtns.Count - 1; i >= 0; i--) {
			if (poolOfBtns [i] == null) {
				poolOfBtns.RemoveAt (i);
			}
		}

		Debug.Log ("indexToDelete  " + indexToDelete);

	}

	public void ClickedOdAD(GameObject rootOfAd)
	{
		// Removes the clicked ad from the pool before destroying it, then starts a refill.
		DeleteNativeAD (rootOfAd.name);
		DestroyImmediate (rootOfAd);
		UpdatePool ();
	}


	public GameObject GetNativeAd()
	{
		
		// Entries already destroyed are purged first so a random pick never returns one.
		for (int i = poolOfBtns.Count - 1; i >= 0; i--) {
			if (poolOfBtns [i] == null) {
				poolOfBtns.RemoveAt (i);
			}
		}

		GameObject btn = null;

		if (poolOfBtns.Count > 0)
		{
			int indexToGet = Random.Range(0, poolOfBtns.Count);
		
			Debug.Log ("indexToGet " + indexToGet);
			btn = poolOfBtns[indexToGet];
			poolOfBtns.RemoveAt(indexToGet);
		}
		Debug.Log ("poolOfBtns.Count " + poolOfBtns.Count);
		if (btn != null) {
			if (btn.GetComponent<NativeAdTest> () != null) {
				btn.SetActive (true);
				btn.GetComponent<NativeAdTest> ().LogImpression ();
			}
		}
		// Returns null when the pool is empty; otherwise the ad is taken out of the pool, shown
		// and its impression logged.
		return btn;
	}}
