/*
 * Runs the crafting menu and holds the table of resource definitions. Awake registers the
 * singleton and wires four category buttons. ShowRecBtn highlights one category, stores it in
 * currentRecipiesMenu and has InitRecepies fill the slot grid from that category's recipes. A slot
 * click opens a two- or three-ingredient panel, and its craft button starts a coroutine that
 * animates progress, takes ingredients from InventoryController's stacks, adds the result and
 * rebuilds the grid. Resource lookups scan the resources array by ResType, and two ray helpers
 * test what the player camera points at, with GetItemFromRay wearing down and harvesting
 * resources.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ResourceManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it is null for any caller that runs before this component wakes, and a
	/// second instance would replace it.
	/// </summary>
	public static ResourceManager Instance { get { return _instance; } }
	private static ResourceManager _instance;


	/// <summary>
	/// Sprite placed in grid slots that have no recipe.
	/// </summary>
	public Sprite emptyCell;
	/// <summary>
	/// Recipe lists per category; InitRecepies and GetRecipe index them by slot position, so slot i
	/// shows element i.
	/// </summary>
	public Recipe[] recipiesTools;
	public Recipe[] recipiesWeapons;
	public Recipe[] recipiesPotions;
	public Recipe[] recipiesHouse;

	public Image btnTools;
	public Image btnWeapons;
	public Image btnPotions;
	public Image btnHouse;

	public enum RecipiesType:int 
	{
		TOOLS,WEAPONS,POTIONS,HOUSE
	}

	/// <summary>
	/// Category shown by the grid and panels; the craft coroutine reads it again when crafting
	/// finishes to find the recipe.
	/// </summary>
	public RecipiesType currentRecipiesMenu = RecipiesType.TOOLS;


	/// <summary>
	/// Definitions searched by the lookup methods; the first entry with a given ResType wins.
	/// </summary>
	public ResourceItem[] resources;
	/// <summary>
	/// Grid slots, each needing child objects named Image and Text and a Button component.
	/// </summary>
	public GameObject[] slots;


	/// <summary>
	/// Panel for recipes with exactly two ingredients; each ingredient and result object needs
	/// children resImg and Text, plus an Image whose first child holds a Text.
	/// </summary>
	[Header("REC 2 Panel")]
	public GameObject btn_r2_rec_0;
	public GameObject btn_r2_rec_1;
	public GameObject btn_r2_rec_res;
	public GameObject btn_r2_craft;
	public GameObject btn_r2_cancel;
	public GameObject r2_panel;

	/// <summary>
	/// Same layout for recipes with three ingredients.
	/// </summary>
	[Header("REC 3 Panel")]
	public GameObject btn_r3_rec_0;
	public GameObject btn_r3_rec_1;
	public GameObject btn_r3_rec_2;
	public GameObject btn_r3_rec_res;
	public GameObject btn_r3_craft;
	public GameObject btn_r3_cancel;
	public GameObject r3_panel;
		



	void Awake()
	{
		_instance = this;
		Debug.LogWarning ("ResourceManager init...");

		// Each category button only switches the menu; the grid is rebuilt inside ShowRecBtn.
		btnTools.GetComponent<Button> ().onClick.AddListener (
			() => {
				ShowRecBtn (RecipiesType.TOOLS);

			});


		btnWeapons.GetComponent<Button> ().onClick.AddListener (
			() => {
				ShowRecBtn (RecipiesType.WEAPONS);

			});


		btnPotions.GetComponent<Button> ().onClick.AddListener (
			() => {
				ShowRecBtn (RecipiesType.POTIONS);

			});


		btnHouse.GetComponent<Button> ().onClick.AddListener (
			() => {
				ShowRecBtn (RecipiesType.HOUSE);

			});


	
	}




	public void ShowRecBtn(RecipiesType recType)
	{
		// Stored before the rebuild because InitRecepies reads this field rather than taking a
		// parameter.
		currentRecipiesMenu = recType;

		// The chosen tab's image gets alpha 1 and the other three alpha 0, so only one is visible.
		switch (recType) 
		{
		case RecipiesType.TOOLS:
			btnTools.color = new Color(1f,1f,1f,1f);
			btnWeapons.color = new Color(1f,1f,1f,0f);
			btnPotions.color = new Color(1f,1f,1f,0f);
			btnHouse.color = new Color(1f,1f,1f,0f);
		break;

		case RecipiesType.WEAPONS:
			btnTools.color = new Color(1f,1f,1f,0f);
			btnWeapons.color = new Color(1f,1f,1f,1f);
			btnPotions.color = new Color(1f,1f,1f,0f);
			btnHouse.color = new Color(1f,1f,1f,0f);
		break;

		case RecipiesType.POTIONS:
			btnTools.color = new Color(1f,1f,1f,0f);
			btnWeapons.color = new Color(1f,1f,1f,0f);
			btnPotions.color = new Color(1f,1f,1f,1f);
			btnHouse.color = new Color(1f,1f,1f,0f);
		break;

		case RecipiesType.HOUSE:
			btnTools.color = new Color(1f,1f,1f,0f);
			btnWeapons.color = new Color(1f,1f,1f,0f);
			btnPotions.color = new Color(1f,1f,1f,0f);
			btnHouse.color = new Color(1f,1f,1f,1f);
		break;

		default:
		break;

		}


		InitRecepies ();
	}



	public void InitRecepies()
	{
		// Returns from any open recipe panel to the grid.
		GameManager.Instance.panelSlots.SetActive (true);
		r2_panel.SetActive(false);
		r3_panel.SetActive(false);

		// Tools is the fallback for an enum value outside the four cases.
		Recipe[] recArr = recipiesTools;

		switch (currentRecipiesMenu) {
		case RecipiesType.TOOLS:
			recArr = recipiesTools;
			break;

		case RecipiesType.WEAPONS:
			recArr = recipiesWeapons;
			break;

		case RecipiesType.POTIONS:
			recArr = recipiesPotions;
			break;

		case RecipiesType.HOUSE:
			recArr = recipiesHouse;
			break;

		default:
			break;
		}



		for (int i = 0; i < slots.Length; i++) 
		{
			// Slots beyond the recipe count are blanked below; recipes beyond the slot count are
			// not shown at all.
			if (i < recArr.Length) 
			{
				slots [i].transform.FindChild ("Image").GetComponent<Image> ().enabled = true;
				slots [i].transform.FindChild ("Image").GetComponent<Image> ().color = new Color(1f,1f,1f,1f);
				slots [i].transform.FindChild ("Image").GetComponent<Image> ().sprite = GetResourceIcon (recArr [i].result.resType);
				slots [i].transform.FindChild ("Text").GetComponent<Text> ().text = GetResourceName (recArr [i].result.resType);

				// Slots are reused on every rebuild, so old handlers are cleared first; otherwise
				// one click would run several handlers.
				slots [i].GetComponent<Button> ().onClick.RemoveAllListeners ();
		
				// A copy of i for the lambda: a for loop's variable is shared by all closures, and
				// without the copy every slot would pass slots.Length.
				int resId = i;

				// Craftability is fixed at rebuild time. Uncraftable slots still open their panel,
				// but they are dimmed to grey at half alpha.
				if (CanCraft (recArr [i])) 
				{
					slots [i].GetComponent<Button> ().onClick.AddListener (
					() => {BtnClicked(resId,true);});
				} 
				else 
				{
					slots [i].GetComponent<Button> ().onClick.AddListener (
						() => {BtnClicked(resId,false);});
					slots [i].transform.FindChild ("Image").GetComponent<Image> ().color = new Color(0.5f,0.5f,0.5f,0.5f);
				}

			} 
			else 
			{
				// Empty slot: hidden icon, no text and no click handler.
				slots [i].transform.FindChild ("Image").GetComponent<Image> ().enabled = false;
				slots [i].transform.FindChild ("Image").GetComponent<Image> ().color = new Color(1f,1f,1f,0.5f);
				slots [i].transform.FindChild ("Image").GetComponent<Image> ().sprite = emptyCell;
				slots [i].transform.FindChild ("Text").GetComponent<Text> ().text = string.Empty;
				slots [i].GetComponent<Button> ().onClick.RemoveAllListeners ();
			}
		}
	}


	/// <summary>
	/// Each recipe entry counts once when an inventory stack of its type holds at least itemNum.
	/// The result is true when every entry counts. A recipe with no items gives true.
	/// </summary>
	private bool CanCraft(Recipe recipe)
	{
		// Counts down from the number of entries. Stacks are not summed: needing 3 with two stacks
		// of 2 leaves the entry uncounted, so the result is false. Two entries of the same type
		// can both be met by one stack.
		int itemsNeed = recipe.items.Length;

		foreach (RecItem ritem in recipe.items) 
		{
			foreach (Item item in InventoryController.Instance.playerItems) 
			{
				if (ritem.itemType == item.resType && ritem.itemNum <= item.amount)
				{
					itemsNeed--;
					break;
				}
			}
		}

		if (itemsNeed == 0) {
			return true;
		} else {
			return false;
		}
	}




	private void BtnClicked(int id, bool isCanCraft)
	{
		Debug.LogError ("BUTTON "+id);

		OpenRecipePanel (id, isCanCraft);
	}


	public void OpenRecipePanel(int id, bool isCanCraft)
	{
		// Hides the grid first; ButtonCraftCancel or the craft coroutine brings it back.
		GameManager.Instance.panelSlots.SetActive (false);
		// id is a position in the current category's array, as assigned by InitRecepies.
		Recipe rec = GetRecipe (id, currentRecipiesMenu);

		// Only ingredient counts of two and three have a panel; for any other count neither panel
		// opens.
		if (rec.items.Length == 2) {

			r2_panel.SetActive (true);



			//CRAFT
			btn_r2_craft.GetComponent<Button>().onClick.RemoveAllListeners();

			// The panel is reused across recipes and its handlers were just cleared, so an
			// uncraftable recipe leaves the craft button greyed with no handler.
			if (isCanCraft) 
			{
				btn_r2_craft.GetComponent<Button>().onClick.AddListener (() => {
					ShowCraftProgress(id);
				});

				btn_r2_craft.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
			} 
			else 
			{
				btn_r2_craft.GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
			}




			//BTN CANCEL
			btn_r2_cancel.GetComponent<Button>().onClick.RemoveAllListeners();

			// Cancel only swaps panels back; the inventory is untouched.
			btn_r2_cancel.GetComponent<Button> ().onClick.AddListener (() => {
				ButtonCraftCancel();
			});



			//REC RES SLOT 0
			btn_r2_rec_0.transform.FindChild ("resImg").GetComponent<Image> ().sprite = GetResourceIcon (rec.items [0].itemType);
			btn_r2_rec_1.transform.FindChild ("resImg").GetComponent<Image> ().sprite = GetResourceIcon (rec.items [1].itemType);
			btn_r2_rec_res.transform.FindChild ("resImg").GetComponent<Image> ().sprite = GetResourceIcon (rec.result.resType);

		

			// Names come from the resources table and are null for a type with no entry.
			btn_r2_rec_0.transform.FindChild ("Text").GetComponent<Text> ().text = GetResourceName (rec.items [0].itemType);
			btn_r2_rec_1.transform.FindChild ("Text").GetComponent<Text> ().text = GetResourceName (rec.items [1].itemType);
			btn_r2_rec_res.transform.FindChild ("Text").GetComponent<Text> ().text = GetResourceName (rec.result.resType);

			// Amounts needed come from the recipe; the result object shows rec.result.amount.
			btn_r2_rec_0.transform.FindChild ("Image").GetChild(0).GetComponent<Text> ().text = rec.items[0].itemNum.ToString();
			btn_r2_rec_1.transform.FindChild ("Image").GetChild(0).GetComponent<Text> ().text = rec.items[1].itemNum.ToString();
			btn_r2_rec_res.transform.FindChild ("Image").GetChild(0).GetComponent<Text> ().text = rec.result.amount.ToString();





					// Description of the result, taken from the same table.
					r2_panel.transform.FindChild("Info").GetComponent<Text>().text = GetResourceInfo(rec.result.resType);

		}



		// Same wiring as the two-ingredient panel, with a third ingredient object.
		if (rec.items.Length == 3) {

			r3_panel.SetActive (true);


			//CRAFT
			btn_r3_craft.GetComponent<Button>().onClick.RemoveAllListeners();

			if (isCanCraft) 
			{
				btn_r3_craft.GetComponent<Button>().onClick.AddListener (() => {
					ShowCraftProgress(id);
				});

				btn_r3_craft.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
			} 
			else 
			{
				btn_r3_craft.GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
			}




			//BTN CANCEL
			btn_r3_cancel.GetComponent<Button>().onClick.RemoveAllListeners();


			btn_r3_cancel.GetComponent<Button> ().onClick.AddListener (() => {
				ButtonCraftCancel();
			});



			//REC RES SLOT 0
			btn_r3_rec_0.transform.FindChild ("resImg").GetComponent<Image> ().sprite = GetResourceIcon (rec.items [0].itemType);
			btn_r3_rec_1.transform.FindChild ("resImg").GetComponent<Image> ().sprite = GetResourceIcon (rec.items [1].itemType);
			btn_r3_rec_2.transform.FindChild ("resImg").GetComponent<Image> ().sprite = GetResourceIcon (rec.items [2].itemType);
			btn_r3_rec_res.transform.FindChild ("resImg").GetComponent<Image> ().sprite = GetResourceIcon (rec.result.resType);

		

			btn_r3_rec_0.transform.FindChild ("Text").GetComponent<Text> ().text = GetResourceName (rec.items [0].itemType);
			btn_r3_rec_1.transform.FindChild ("Text").GetComponent<Text> ().text = GetResourceName (rec.items [1].itemType);
			btn_r3_rec_2.transform.FindChild ("Text").GetComponent<Text> ().text = GetResourceName (rec.items [2].itemType);
			btn_r3_rec_res.transform.FindChild ("Text").GetComponent<Text> ().text = GetResourceName (rec.result.resType);

			btn_r3_rec_0.transform.FindChild ("Image").GetChild(0).GetComponent<Text> ().text = rec.items[0].itemNum.ToString();
			btn_r3_rec_1.transform.FindChild ("Image").GetChild(0).GetComponent<Text> ().text = rec.items[1].itemNum.ToString();
			btn_r3_rec_2.transform.FindChild ("Image").GetChild(0).GetComponent<Text> ().text = rec.items[2].itemNum.ToString();
			btn_r3_rec_res.transform.FindChild ("Image").GetChild(0).GetComponent<Text> ().text = rec.result.amount.ToString();





	
			r3_panel.transform.FindChild("Info").GetComponent<Text>().text = GetResourceInfo(rec.result.resType);





			
					
		}


	}


	private void ButtonCraftCancel()
	{
		// Undoes OpenRecipePanel: the grid comes back and both panels are hidden.
		GameManager.Instance.panelSlots.SetActive (true);
		r2_panel.SetActive(false);
		r3_panel.SetActive(false);
	}




	/// <summary>
	/// Picks the category array the same way as InitRecepies, falling back to tools; an id outside
	/// the array throws IndexOutOfRangeException.
	/// </summary>
	public Recipe GetRecipe(int id, RecipiesType recType)
	{
		Recipe[] recArr = recipiesTools;

		switch (recType) 
		{
		case RecipiesType.TOOLS:
			recArr = recipiesTools;
			break;

		case RecipiesType.WEAPONS:
			recArr = recipiesWeapons;
			break;

		case RecipiesType.POTIONS:
			recArr = recipiesPotions;
			break;

		case RecipiesType.HOUSE:
			recArr = recipiesHouse;
			break;

		default:
			break;
		}

		return recArr[id];
	}

	private void ShowCraftProgress(int recId)
	{
		// Started by method name, with recId as its single argument.
		StartCoroutine ("StartCraftProgress", recId);
	}



	IEnumerator StartCraftProgress(int recId)
	{
		r2_panel.SetActive(false);
		r3_panel.SetActive(false);
		GameManager.Instance.ShowCraftProgress (true);
		GameManager.Instance.sndCraft.Play ();

		// Fill rises by five times deltaTime per frame, so it takes about 0.2 s: at 60 fps each
		// step is about 0.083, and the loop ends after roughly 13 frames.
		for (float i = 0f; i <= 1f; i += Time.deltaTime * 5f) 
		{
			GameManager.Instance.craftProgress.fillAmount = i;
			yield return null;
		}


		// The recipe is looked up again here, using the id and whatever category is current at
		// this moment.
		Recipe rec = GetRecipe (recId, currentRecipiesMenu);
		foreach(RecItem ritem in rec.items)
		{
			foreach(Item item in InventoryController.Instance.playerItems)
			{
				// The first stack holding itemNum or more pays, as CanCraft checks.
				if(ritem.itemType == item.resType && ritem.itemNum <= item.amount)
				{
					item.amount -= ritem.itemNum;
					break;
				}
			}
			GMHZ_Show.Instance.ShowNow();
		}


		// Adds the recipe's result item and counts the craft in the player's stats.
		InventoryController.Instance.AddItem (rec.result);
		GameManager.Instance.playerController.player.statCraftedItems++;





		GameManager.Instance.ShowCraftProgress (false);
		GameManager.Instance.panelSlots.SetActive (true);
		r2_panel.SetActive(false);
		r3_panel.SetActive(false);
		// The rebuild re-runs CanCraft, so slots turn grey if the spent stacks no longer cover a
		// recipe.
		InitRecepies ();
	}





	/// <summary>
	/// Spawns the prefab of every resources entry with this type, so duplicate entries spawn more
	/// than once. Returns true if at least one prefab spawned; an entry without a prefab is logged
	/// and does not count.
	/// </summary>
	public bool PutResourceInPoint(ResType resType, Vector3 position, Quaternion rotation)
	{
		bool isResourseFound = false;

		foreach (ResourceItem res in resources) 
		{
			if (res.resType == resType) 
			{
				if (res.prefab != null)
				{
					Instantiate (res.prefab, position, rotation);
					isResourseFound = true;
				}
				else
					Debug.LogError("Prefab"+res.resType.ToString()+" is not found");
			}
		}

		return isResourseFound;
	}




	/// <summary>
	/// Casts from the player camera along its forward direction up to distance. Returns the Res
	/// only when the hit collider is tagged Res and the component is enabled; otherwise null.
	/// </summary>
	public Res GetResFromRay(float distance)
	{
		RaycastHit hit;

		Res ret = null;
		if (Physics.Raycast (GameManager.Instance.playerController.playerCamera.transform.position, GameManager.Instance.playerController.playerCamera.transform.forward, out hit, distance)) 
		{
		
			if (hit.collider.tag == "Res") 
			{
				Res res = hit.collider.GetComponent<Res> ();
				if (res != null && res.enabled == true) {
					ret = res;
				}

			}
		}


		return ret;
	}


	/// <summary>
	/// Uses the same ray as GetResFromRay. A hit plays a sound chosen by type, then either wears
	/// the resource down by force or, for usable ones, sends it Use. A collider tagged Boat is sent
	/// Use as well. An item is returned only on the hit that finishes a resource.
	/// </summary>
	public Item GetItemFromRay(float distance, int force)
	{
		RaycastHit hit;

		Item retItem = null;
		if (Physics.Raycast (GameManager.Instance.playerController.playerCamera.transform.position, GameManager.Instance.playerController.playerCamera.transform.forward, out hit, distance)) {
		
			if (hit.collider.tag == "Res") 
			{
		
				Res res = hit.collider.GetComponent<Res> ();
				if (res != null && res.enabled == true) {

					//SOUNDS
					if (res.resType == ResType.TIMBER_30) 
					{
						GameManager.Instance.sndCutTree.Play ();
					} 
					else if(res.resType == ResType.STONE_26 || res.resType == ResType.COAL_06 || res.resType == ResType.FLINT_11)
					{
						GameManager.Instance.sndMine.Play ();
					}
					else
					{
						GameManager.Instance.sndPunch.Play ();
					}


					if (res.canUsing == false) {
						// Example: useCountToDestroy 5 with force 2 goes to 3, 1, then -1, so the
						// third hit harvests.
						res.useCountToDestroy -= force;
						if (res.useCountToDestroy <= 0) {
							// Disabled at once, so both ray methods ignore this resource from now
							// on.
							res.enabled = false;

							// The caller receives the harvested item; this method does not add it
							// to the inventory.
							retItem = new Item (res.resType, res.Amount);

							if (res.resType == ResType.TIMBER_30) 
							{
								// Integer Random.Range excludes the upper bound, giving 1 or 2
								// fiber, which goes straight into the inventory.
								int fiberAmount = Random.Range (1, 3);

								if (fiberAmount > 0) 
								{
									InventoryController.Instance.AddItem (new Item (ResType.FIBER_08, fiberAmount));
								}

							}

							res.Delete ();




					



						}
					} else {
						// Usable resources take no wear; they get a Use message, and the method
						// returns null.
						res.SendMessage ("Use");
					}

				}

			}

			// Checked separately from the Res branch; a Boat hit also returns null.
			if (hit.collider.tag == "Boat") 
			{
				hit.collider.gameObject.SendMessage ("Use");
			}


		} 
			
		return retItem;
	}



	/// <summary>
	/// Returns the first entry with the type, or null when none matches.
	/// </summary>
	public ResourceItem GetResourceItem(ResType resType)
	{
		foreach (ResourceItem res in resources) 
		{
			if (res.resType == resType) 
			{
				
				return res;
			}
		}

		return null;
	}


	/// <summary>
	/// The same linear scan is used in this and the following lookups; an unknown type gives null
	/// here.
	/// </summary>
	public string GetResourceInfo(ResType resType)
	{
		foreach (ResourceItem res in resources) 
		{
			if (res.resType == resType) 
			{

				return res.description;
			}
		}

		return null;
	}

	public string GetResourceName(ResType resType)
	{
		foreach (ResourceItem res in resources) 
		{
			if (res.resType == resType) 
			{

				return res.name;
			}
		}

		return null;
	}


	public string GetResourceIdKey(ResType resType)
	{
		foreach (ResourceItem res in resources) 
		{
			if (res.resType == resType) 
			{
				return res.idKey;
			}
		}

		return null;
	}



	/// <summary>
	/// Unknown types count as RESOURCE.
	/// </summary>
	public ItemType GetResourceItemType(ResType resType)
	{
		foreach (ResourceItem res in resources) 
		{
			if (res.resType == resType) 
			{
				return res.itemType;
			}
		}

		return ItemType.RESOURCE;
	}





	/// <summary>
	/// Unknown types give 0.
	/// </summary>
	public int GetResourceParam(ResType resType)
	{
		foreach (ResourceItem res in resources) 
		{
			if (res.resType == resType) 
			{
				return res.param;
			}
		}

		return 0;
	}


	/// <summary>
	/// Null for types with no entry.
	/// </summary>
	public Sprite GetResourceIcon(ResType resType)
	{
		foreach (ResourceItem res in resources) 
		{
			if (res.resType == resType) 
			{
				return res.icon;

			}
		}

		return null;
	}


}
