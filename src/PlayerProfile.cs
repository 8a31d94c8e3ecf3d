/*
 * Holds the player's savable state: hp, food and energy as 0–1 fractions, gold and XP, lifetime
 * statistics and a saved pose.
 */
using UnityEngine;

public class PlayerProfile : ScriptableObject
{
	public bool isUnderWater = false;
	public float hp;
	public float food;
	public float energy;
	public int gold = 0;
	public int xp = 0;

	public float statTimerH;
	public int statKilled = 0;
	public int statCraftedItems = 0;
	public float statWalked = 0f;
	public int statTreesCut = 0;
	public int statOreMined = 0;

	public Vector3 savedPosition;
	public Vector3 savedRotation;

	/// <summary>
	/// The arguments come in hp, energy, food order, which differs from the field order.
	/// </summary>
	public void Init(float hp, float energy, float food, int gold, int xp)
	{
		this.hp = hp;
		this.energy = energy;
		this.food = food;
		this.gold = gold;
		this.xp = xp;
	}
}
