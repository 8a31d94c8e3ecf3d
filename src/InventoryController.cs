using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's items, one stack a type, and the inventory slots that show them.
/// </summary>
public class InventoryController : MonoBehaviour
{
	public static InventoryController Instance { get { return _instance; } }
	private static InventoryController _instance;

	public List<Item> playerItems = new List<Item>();
	public Image weaponImg;
	public GameObject[] slots;
	public ItemInfoPanel itemInfoPanel;

	void Awake()
	{
		_instance = this;
	}

	public void AddItem(Item item)
	{
		// Gathering hands in null on every hit but the breaking one.
		if (item == null) return;
		foreach (Item stack in playerItems)
		{
			if (stack.resType == item.resType)
			{
				stack.amount += item.amount;
				return;
			}
		}
		// A copy: recipe results and animal drops are the same objects every time.
		playerItems.Add(new Item(item.resType, item.amount));
	}

	/// <summary>
	/// Food is eaten one at a time, a weapon equipped, a building placed in build mode; the stack stays
	/// in the list even when it runs out.
	/// </summary>
	public void UseItem(int index)
	{
		Item item = playerItems[index];
		PlayerController playerController = GameManager.Instance.playerController;
		int param = ResourceManager.Instance.GetResourceParam(item.resType);
		switch (ResourceManager.Instance.GetResourceItemType(item.resType))
		{
		case ItemType.FOOD:
			item.amount--;
			// param is the food gained in hundredths of the bar.
			playerController.player.food += param / 100f;
			if (playerController.player.food > 1f) playerController.player.food = 1f;
			break;

		case ItemType.WEAPON:
			playerController.SetWeapon((PlayerController.Weapon)param);
			break;

		case ItemType.BUILDING:
			playerController.SetBuildMode(ResourceManager.Instance.GetResourceItem(item.resType));
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// Drops empty stacks and redraws the slots; slots past the last item are blanked.
	/// </summary>
	public void InitInventory()
	{
		playerItems.RemoveAll(item => item.amount <= 0);
		for (int i = 0; i < slots.Length; i++)
		{
			Image icon = slots[i].transform.FindChild("Image").GetComponent<Image>();
			Text text = slots[i].transform.FindChild("Text").GetComponent<Text>();
			Button button = slots[i].GetComponent<Button>();
			button.onClick.RemoveAllListeners();
			if (i < playerItems.Count)
			{
				ResType resType = playerItems[i].resType;
				string itemName = ResourceManager.Instance.GetResourceName(resType);
				int index = i;
				icon.enabled = true;
				icon.sprite = ResourceManager.Instance.GetResourceIcon(resType);
				text.text = itemName + " x" + playerItems[i].amount.ToString();
				button.onClick.AddListener(() => {
					itemInfoPanel.ShowItemInfo(icon.sprite, itemName, ResourceManager.Instance.GetResourceInfo(resType), playerItems[index].amount, index);
				});
			}
			else
			{
				icon.enabled = false;
				icon.sprite = ResourceManager.Instance.emptyCell;
				text.text = string.Empty;
			}
		}
	}
}
