/// <summary>
/// Every resource and item kind, used by recipes, inventory stacks and the resources table; NONE is
/// value zero.
/// </summary>
public enum ResType:int
{
	NONE,
	TREE,
	AXE_00,
	BED_01,
	BOW_02,
	BOX_03,
	CAMPFIRE_04,
	CARROT_SEED_05,
	COAL_06,
	CORN_SEED_07,
	FIBER_08,
	FISH_09,
	FISH_POD_10,
	FLINT_11,
	FLOOR_12,
	FLOWER_13,
	HEALTH_PACK_14,
	HEALTH_POTION_15,
	KNIFE_16,
	LEATHER_17,
	MEAT_18,
	MEDIUM_TABLE_19,
	OIL_20,
	PICK_21,
	PLANK_22,
	ROOF_23,
	SMALL_TABLE_24,
	STAIRS_25,
	STONE_26,
	SUNFLOWER_SEED_27,
	SWORD_28,
	TABLE_29,
	TIMBER_30,
	WALL_31,
	WALL_DOOR_32,
	WALL_WINDOW_33
}
