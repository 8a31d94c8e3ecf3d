using System;

/// <summary>
/// A stack of one resource type, as the inventory, recipes and animal drops hold it.
/// </summary>
[Serializable]
public class Item
{
	public ResType resType;
	public int amount;

	public Item(ResType resType, int amount)
	{
		this.resType = resType;
		this.amount = amount;
	}
}
