/*
 * A detail view for one inventory entry. ShowItemInfo swaps it in for the inventory panel and
 * stores the entry's index, which the use and remove actions pass to InventoryController. Closing
 * rebuilds the inventory and swaps the panels back.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemInfoPanel : MonoBehaviour
{

	public GameObject inventoryPanel;
	public Image itemIcon;
	public Text itemTitle;
	public Text itemAmount;
	public Text itemDescription;

	public int indexInInventory;

	public void ShowItemInfo(Sprite icon, string title, string description, int amount, int index)
	{
		itemIcon.sprite = icon;
		itemTitle.text = title;
		itemAmount.text = amount.ToString();
		itemDescription.text = description;
		indexInInventory = index;
		inventoryPanel.SetActive(false);
		gameObject.SetActive(true);
	}

	public void UseCurentItem()
	{
		InventoryController.Instance.UseItem(indexInInventory);

		// This reads the entry after UseItem has run, and the panel closes once the amount is one
		// or less.
		if(InventoryController.Instance.playerItems[indexInInventory].amount<=1)
		{
			itemAmount.text = InventoryController.Instance.playerItems[indexInInventory].amount.ToString();
			CloseItemInfoPanel();
		}
		else
		{
			itemAmount.text = InventoryController.Instance.playerItems[indexInInventory].amount.ToString();
		}
	}

	public void RemoveCurentItem()
	{
		ItemType itemType = ResourceManager.Instance.GetResourceItemType(InventoryController.Instance.playerItems[indexInInventory].resType);
		// Removing a weapon resets the player to bare arms before the entry is dropped.
		if(itemType == ItemType.WEAPON)
		{
			GameManager.Instance.playerController.SetWeapon(PlayerController.Weapon.ARM);
		}
		InventoryController.Instance.playerItems.RemoveAt(indexInInventory);
		CloseItemInfoPanel();
	}

	public void CloseItemInfoPanel()
	{
		InventoryController.Instance.InitInventory();
		inventoryPanel.SetActive(true);
		gameObject.SetActive(false);
	}

}
