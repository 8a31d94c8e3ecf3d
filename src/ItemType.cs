/// <summary>
/// Categories a resource can belong to; ResourceManager falls back to RESOURCE when a type has no
/// entry.
/// </summary>
public enum ItemType:int
{
	RESOURCE, FOOD,WEAPON,BUILDING
}
