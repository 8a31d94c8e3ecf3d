/*
 * A serializable recipe ingredient: a resource type and the amount that one inventory stack must
 * hold.
 */
using System;

[Serializable]
public struct RecItem
{
	public ResType itemType;
	public int itemNum;	
}
