using System;
using UnityEngine;

/// <summary>
/// One catalogue entry: its type, texts and icon, the prefab placed when built, and the ghost
/// prefab shown while placing.
/// </summary>
[Serializable]
public class ResourceItem
{
	public ResType resType;
	public string idKey;
	public ItemType itemType;
	public int param;
	public string name;
	public string description;
	public Sprite icon;
	public GameObject prefab;
	public GameObject prefabBuildMode;
}
