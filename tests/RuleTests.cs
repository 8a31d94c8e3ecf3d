/*
 * Each test starts from the scene and seeded random state that SceneTest's constructor builds,
 * then drives it with Run commands and inspects UI components and inventory stacks. Give and
 * Amount put items into the inventory and sum its stacks by resource type, while Get and Child
 * read components from the scene by name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules the jobs rest on: crafting's counts, the inventory's stacks, gold and level, the animal
/// spawner's removal, the heartbeat and the day's boundary.
/// </summary>
public class RuleTests : SceneTest
{
	[Fact]
	public void StackOneShortGreysTheRecipeAndItsCraftButtonDoesNothing()
	{
		Give(ResType.TIMBER_30, 1);
		Give(ResType.STONE_26, 1);
		Run("click CraftOpen");
		// An alpha of 0.5 marks the recipe as greyed while one timber is missing.
		Assert.Equal(0.5f, Child<Image>("Slot0", "Image").color.a);
		Run("click Slot0");
		Assert.Equal(0.5f, Get<Image>("R2Craft").color.a);
		// Clicking the greyed craft button must leave both the result and the ingredients
		// untouched.
		Run("click R2Craft", "wait 10");
		Assert.Equal(0, Amount(ResType.AXE_00));
		Assert.Equal(1, Amount(ResType.TIMBER_30));
		Give(ResType.TIMBER_30, 1);
		// Once the missing timber is added, reopening the Tools list should restore full alpha.
		Run("click R2Cancel", "click Tools");
		Assert.Equal(1f, Child<Image>("Slot0", "Image").color.a);
	}

	[Fact]
	public void CraftingTakesEveryIngredientAndAddsACopyOfTheResult()
	{
		Give(ResType.TIMBER_30, 5);
		Give(ResType.STONE_26, 4);
		Give(ResType.FIBER_08, 3);
		Run("click CraftOpen", "click Slot1", "click R3Craft", "wait 10", "click Slot1", "click R3Craft", "wait 10");
		// Two crafts move the counts from 5, 4, 3 to 1, 0, 1, so each craft takes two timber, two
		// stone and one fiber.
		Assert.Equal(new[] { 1, 0, 1, 2 }, new[] { ResType.TIMBER_30, ResType.STONE_26, ResType.FIBER_08, ResType.PICK_21 }.Select(Amount));
		// The recipe's own result keeps an amount of 1, which shows the inventory received a copy.
		Assert.Equal(1, ResourceManager.Instance.recipiesTools[1].result.amount);
	}

	[Fact]
	public void InventoryStacksCopiesOfAnimalDropsAndSkipsNothing()
	{
		Item drop = GameManager.Instance.botController.botPrefabs[0].botGameObject.GetComponent<Bot>().items[0];
		InventoryController.Instance.AddItem(drop);
		InventoryController.Instance.AddItem(drop);
		InventoryController.Instance.AddItem(null);
		Item stack = Assert.Single(InventoryController.Instance.playerItems);
		// Two adds of a stack of 2 merge into one stack of 4, and the null add is ignored.
		Assert.Equal(4, stack.amount);
		Assert.Equal(2, drop.amount);
	}

	[Fact]
	public void GoldGetsThousandsSeparatorsAndALevelEveryFiveHundred()
	{
		int[] gold = { 499, 500, 999, 1000, 1234567 };
		string[] shown = gold.Select(g => { Profile.gold = g; Player.UpdateTxtGold(); return Get<Text>("Gold").text + " " + Get<Text>("Level").text; }).ToArray();
		// Level is gold divided by 500 with integer division, so 1,234,567 gives 2469.
		Assert.Equal(new[] { "499 0", "500 1", "999 1", "1,000 2", "1,234,567 2469" }, shown);
	}

	[Fact]
	public void FarAnimalsAreRemovedRightAfterAnEarlierRemovalShiftsTheList()
	{
		BotController bots = GameManager.Instance.botController;
		bots.MAX_BOT = 0;
		// The far animals sit at indices 1 and 2, so removing the first shifts the second into the
		// same index.
		Bot[] animals = { Animal(BotType.GOAT, 0f, -25f), Animal(BotType.GOAT, 0f, -60f), Animal(BotType.SHEEP, 40f, -20f), Animal(BotType.SHEEP, 5f, -20f) };
		Run("wait 110");
		Assert.Equal(new[] { animals[0].gameObject, animals[3].gameObject }, bots.bots);
		Assert.Equal(2, bots.botNum);
		// Destroyed Unity objects compare equal to null.
		Assert.True(animals[1] == null && animals[2] == null);
	}

	[Fact]
	public void HeartbeatPlaysOnlyBelowHalfHealth()
	{
		Player.Damage(0.45f);
		Assert.False(GameManager.Instance.sndHeartbeat.isPlaying);
		Player.Damage(0.1f);
		Assert.True(GameManager.Instance.sndHeartbeat.isPlaying);
		Profile.hp = 0.8f;
		Run("wait 20");
		Assert.False(GameManager.Instance.sndHeartbeat.isPlaying);
	}

	[Fact]
	public void HalfOfTheDayIsStillDayAndJustPastItIsNight()
	{
		Scene.Build();
		WeatherController weather = Get<WeatherController>("Weather");
		// A day speed of zero freezes time, so sleeping lands exactly on 0.5.
		weather.daySpeed = 0f;
		Run("wait 1", "click SleepButton", "wait 20");
		Assert.Equal(0.5f, weather.timeDay);
		Assert.Equal(LightShadows.Hard, weather.sun.shadows);
		weather.daySpeed = 0.5f;
		Run("wait 20");
		// Time moves past the half once speed resumes, which turns the sun's shadows off for
		// night.
		Assert.Equal(LightShadows.None, weather.sun.shadows);
	}
}
