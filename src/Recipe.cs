/*
 * Pairs an array of RecItem entries with a result Item, serializable for the Inspector.
 */
using System;
using UnityEngine;
[Serializable]
public class Recipe
{
	public RecItem[] items;
	public Item result;
}
