/*
 * Plays the game scene set up by SceneTest, partly through step strings given to Run (key, press,
 * click, axis and wait steps) and partly by calling game code directly, such as Player.Damage,
 * Player.AddGold and InventoryController.UseItem. It then checks the outcome in UI texts and
 * images, inventory counts from Amount, Profile values and stats, and the positions and lifetimes
 * of objects found through Host.Find. Positions are compared as ToString text, so they match to
 * two decimals. A destroyed object shows up either as Host.Find returning null or as a kept
 * reference comparing == null, which the Object operator reports once it is destroyed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;
using Weapon = PlayerController.Weapon;

/// <summary>
/// One test a job of the design, played as a player would.
/// </summary>
public class JobTests : SceneTest
{
	[Fact]
	public void AxeWearsDownAndFellsTheTree()
	{
		Run("key Alpha2", "wait 1", "press Fire1", "wait 20");
		Assert.Equal("Wood", Get<Text>("ObjectName").text);
		// xUnit rounds both floats to 3 decimal places before comparing, so 2/3 matches any fill
		// from about 0.6665 up to 0.6675.
		Assert.Equal(2f / 3f, Get<Image>("ObjectLeft").fillAmount, 3);
		Run("press Fire1", "wait 10", "press Fire1", "wait 10");
		// Host.Find searches only Host.objects, and Kill removes the tree from that list. A null
		// here therefore means the tree was destroyed, not merely hidden.
		Assert.Null(Host.Find("Tree1"));
		// Comparing the F2 text forms lets small float error pass: a y of 1.004 still prints as
		// 1.00.
		Assert.Equal(new Vector3(0f, 1f, -18f).ToString(), Host.Find("StumpPrefab(Clone)").transform.position.ToString());
		Assert.InRange(Amount(ResType.TIMBER_30), 2, 4);
		Assert.InRange(Amount(ResType.FIBER_08), 1, 2);
		Assert.Equal("25", Get<Text>("Gold").text);
		Assert.Equal(1, Profile.statTreesCut);
	}

	[Fact]
	public void PickMinesTheStoneWhichComesBackAfter300Seconds()
	{
		Turn(1);
		Run("key Alpha5", "wait 1", "press Fire1", "wait 10", "press Fire1", "wait 10");
		Assert.InRange(Amount(ResType.STONE_26), 1, 3);
		Assert.Equal(1, Profile.statOreMined);
		// The stone's state is read from its MeshRenderer's enabled flag: off after mining, then
		// on again after the long wait, with useCountToDestroy back at 4.
		Assert.False(Get<MeshRenderer>("Stone1").enabled);
		Run("wait 6000");
		Assert.True(Get<MeshRenderer>("Stone1").enabled);
		Assert.Equal(4, Get<Res>("Stone1").useCountToDestroy);
	}

	[Fact]
	public void CraftWindowCraftsAnAxe()
	{
		Give(ResType.TIMBER_30, 2);
		Give(ResType.STONE_26, 1);
		Run("click CraftOpen", "click Weapons");
		// Select maps each tab name to its image alpha in order, so only the Weapons tab, the one
		// just clicked, is at full alpha.
		Assert.Equal(new[] { 0f, 1f, 0f, 0f }, new[] { "Tools", "Weapons", "Potions", "House" }.Select(b => Get<Image>(b).color.a));
		Run("click Tools");
		Assert.Equal("Axe", Child<Text>("Slot0", "Text").text);
		Assert.Equal(1f, Child<Image>("Slot0", "Image").color.a);
		// Opening Slot1's recipe and then cancelling it must bring back the slot list and hide
		// Recipe3.
		Run("click Slot1", "click R3Cancel");
		Assert.True(Host.Find("Slots").activeSelf);
		Assert.False(Host.Find("Recipe3").activeSelf);
		Run("click Slot0");
		Assert.Equal("Wood", Child<Text>("R2Item0", "Text").text);
		// GetComponentInChildren checks the Image's own object first, then its children
		// depth-first. The count therefore comes from the first Text at or under the image, and in
		// this stub inactive children count too.
		Assert.Equal("2", Child<Image>("R2Item0", "Image").GetComponentInChildren<Text>().text);
		Assert.Equal("Axe: weapon", Child<Text>("Recipe2", "Info").text);
		Run("click R2Craft", "wait 1");
		// CraftProgress shows one wait after crafting starts and is gone ten waits later, by which
		// point the axe exists.
		Assert.True(Host.Find("CraftProgress").activeSelf);
		Run("wait 10");
		Assert.False(Host.Find("CraftProgress").activeSelf);
		Assert.Equal(1, Amount(ResType.AXE_00));
		// Assuming neither count goes negative, a sum of 0 means the two wood and the one stone
		// given above were both used up.
		Assert.Equal(0, Amount(ResType.TIMBER_30) + Amount(ResType.STONE_26));
		Assert.Equal(1, Profile.statCraftedItems);
		Assert.True(Host.Find("Slots").activeSelf);
		Run("click Potions", "click Slot2");
		Assert.True(Host.Find("Slots").activeSelf);
	}

	[Fact]
	public void InventoryEatsEquipsRemovesAndBuilds()
	{
		Give(ResType.FISH_09, 2);
		Give(ResType.AXE_00, 1);
		Give(ResType.WALL_31, 1);
		Profile.food = 0.5f;
		Run("click InventoryOpen", "click Inv0");
		Assert.Equal("Fish", Get<Text>("ItemTitle").text);
		Run("click Use");
		// Eating one fish raises food from 0.5 to 0.7, checked to 3 decimals, and the shown amount
		// drops from 2 to 1.
		Assert.Equal(0.7f, Profile.food, 3);
		Assert.Equal("1", Get<Text>("ItemAmount").text);
		Assert.False(Host.Find("ItemInfo").activeSelf);
		Assert.Equal("Fish x1", Child<Text>("Inv0", "Text").text);
		// After the second fish the first slot shows the axe, so an emptied stack leaves the list.
		Run("click Inv0", "click Use");
		Assert.Equal("Axe x1", Child<Text>("Inv0", "Text").text);
		Run("click Inv0", "click Use");
		Assert.Equal(Weapon.AXE, Player.currentWeapon);
		// Removing the equipped axe falls back to the bare ARM weapon and leaves the wall as the
		// only item, so Inv1's image is off.
		Run("click Inv0", "click Remove");
		Assert.Equal(Weapon.ARM, Player.currentWeapon);
		Assert.Equal("Wall x1", Child<Text>("Inv0", "Text").text);
		Assert.False(Child<Image>("Inv1", "Image").enabled);
		Run("click Inv0", "click Use", "wait 2");
		Assert.NotNull(Host.Find("WallGhost(Clone)"));
		// After the wall is used again and Fire1 is pressed, the ghost is destroyed and so drops
		// out of Host.objects, which makes Find return null.
		Run("click InventoryOpen", "click Inv0", "click Use", "wait 2", "press Fire1", "wait 2");
		Assert.Null(Host.Find("WallGhost(Clone)"));
	}

	[Fact]
	public void WallIsPlacedInTheAirAndFloorOnlyOnTheGround()
	{
		Give(ResType.WALL_31, 1);
		Give(ResType.FLOOR_12, 1);
		Turn(2);
		InventoryController.Instance.UseItem(0);
		Run("wait 2");
		Transform ghost = Host.Find("WallGhost(Clone)").transform;
		Assert.Equal(new Vector3(0f, 2.6f, -27f).ToString(), ghost.position.ToString());
		// eulerAngles.y lies in 0..360, so a remainder of 0 by 45 means the yaw is a multiple of
		// 45 degrees, such as 180.
		Assert.Equal(0f, ghost.rotation.eulerAngles.y % 45f, 3);
		Run("press Fire1", "wait 2");
		// The placed wall takes the ghost's last position. That position is read through the kept
		// transform, which the stub still answers after destruction.
		Assert.Equal(ghost.position.ToString(), Host.Find("WallPrefab(Clone)").transform.position.ToString());
		// Object's overloaded == counts a destroyed object as null, while Assert.Null would fail
		// because the reference itself is not null.
		Assert.True(ghost == null);
		Assert.True(GameManager.Instance.sndCraft.isPlaying);
		// The used wall has left the inventory, so the floor is now first, and the action button
		// is back to the arm sprite.
		Assert.Equal(ResType.FLOOR_12, InventoryController.Instance.playerItems[0].resType);
		Assert.Same(GameManager.Instance.btnArm, GameManager.Instance.btnAction.sprite);
		InventoryController.Instance.UseItem(0);
		// Placing the floor before any Mouse Y step leaves no floor. After a Mouse Y -1 turn it
		// lands at y 1 and uses up the only floor item.
		Run("wait 2", "press Fire1", "wait 2");
		Assert.Null(Host.Find("FloorPrefab(Clone)"));
		Run("axis Mouse Y -1", "wait 2", "axis Mouse Y 0", "wait 2", "press Fire1", "wait 2");
		Assert.Equal(1f, Host.Find("FloorPrefab(Clone)").transform.position.y, 3);
		Assert.Equal(0, Amount(ResType.FLOOR_12));
	}

	[Fact]
	public void KeysPickEachWeapon()
	{
		Weapon[] byKey = { Weapon.ARM, Weapon.AXE, Weapon.BOW, Weapon.KNIFE, Weapon.PICK, Weapon.SWORD, Weapon.FISHPOLE };
		// Keys run from 7 down to 1 and byKey is indexed by key - 1, so Alpha1 maps to ARM and
		// Alpha7 to FISHPOLE.
		for (int key = 7; key >= 1; key--)
		{
			Run("key Alpha" + key, "wait 1");
			PlayerController.WeaponObject w = Player.GetCurrentWeaponObject();
			Assert.Equal(byKey[key - 1], w.weaponType);
			Assert.True(w.model.activeSelf);
			// Together, weight 1 on the weapon's fire layer and a total of 1 mean the other layer
			// weights add up to 0.
			Assert.Equal(1f, Player.anim.layerWeights[Player.anim.GetLayerIndex(w.animFire)]);
			Assert.Equal(1f, System.Linq.Enumerable.Sum(Player.anim.layerWeights));
			Assert.Same(w.sprite, GameManager.Instance.btnAction.sprite);
			// The weapon image is shown for every key except Alpha1, the bare arm.
			Assert.Equal(key != 1, InventoryController.Instance.weaponImg.enabled);
		}
	}

	[Fact]
	public void SwordTapDamagesTheAnimalInFrontOncePerDelay()
	{
		Turn(2);
		Bot boar = Animal(BotType.BOAR, 0f, -22.5f);
		Run("key Alpha6", "wait 1", "press Fire1", "wait 2", "press Fire1", "wait 2");
		// Two presses, two waits apart, leave the boar at health 2 and energy at 0.9. The num
		// count stays at 999 then, and drops to 998 only with the press that follows the longer
		// wait of 6.
		Assert.Equal(2, boar.health);
		Assert.Equal(0.9f, Profile.energy, 2);
		Assert.Equal(999, Player.GetCurrentWeaponObject().num);
		Run("wait 6", "press Fire1", "wait 2");
		Assert.Equal(998, Player.GetCurrentWeaponObject().num);
	}

	[Fact]
	public void ArrowFliesDropsSticksAndIsRemoved()
	{
		Turn(2);
		Run("key Alpha3", "wait 1", "press Fire1", "wait 2");
		Transform arrow = Host.Find("ArrowPrefab(Clone)").transform;
		float height = arrow.position.y;
		Run("wait 80");
		// A speed of 0 shows the arrow has stopped; by then it must have travelled past z -40 and
		// come down below its launch height.
		Assert.Equal(0f, arrow.GetComponent<Arrow>().speed);
		Assert.True(arrow.position.z < -40f && arrow.position.y < height);
		Run("wait 140");
		// By now the arrow is destroyed, so the kept Transform compares equal to null through the
		// overload.
		Assert.True(arrow == null);
	}

	[Fact]
	public void ArrowSticksInAnAnimalAndHurtsIt()
	{
		Turn(2);
		Bot boar = Animal(BotType.BOAR, 0f, -24f);
		boar.health = 10;
		Run("axis Mouse Y -1", "wait 1", "axis Mouse Y 0", "key Alpha3", "wait 1", "press Fire1", "wait 10");
		// The shot takes health from 10 to 3, and the arrow ends up parented to the boar's
		// transform.
		Assert.Equal(3, boar.health);
		Assert.Same(boar.transform, Host.Find("ArrowPrefab(Clone)").transform.parent);
	}

	[Fact]
	public void AnimalsSpawnNearTheWanderAndGoWhenFar()
	{
		BotController bots = GameManager.Instance.botController;
		Bot land = null;
		// Waits in steps of 5, for up to 100 rounds, until some bot is above y 1. If none appears,
		// land stays null and the line after the loop throws, failing the test.
		for (int i = 0; i < 100 && land == null; i++)
		{
			Run("wait 5");
			land = bots.bots.Select(b => b.GetComponent<Bot>()).FirstOrDefault(b => b.transform.position.y > 1f);
		}
		Assert.InRange(Vector3.Distance(land.transform.position, Player.transform.position), 0f, 10.5f);
		Run("wait 200");
		Assert.NotEqual(BotState.IDLE, land.botState);
		Assert.Contains(land.botState.ToString(), land.anim.triggers);
		Player.transform.position = new Vector3(0f, 1f, -90f);
		Run("wait 120");
		// An sqrMagnitude of at most 900 means every remaining bot is within 30 units of the moved
		// player, and the first animal, left far behind, has been destroyed.
		Assert.All(bots.bots, b => Assert.InRange((b.transform.position - Player.transform.position).sqrMagnitude, 0f, 900f));
		Assert.True(land == null);
		bots.MAX_BOT = 100;
		// With MAX_BOT raised to 100, the test keeps waiting, for up to 1000 rounds, until a bot
		// named CATPrefab(Clone) is among the bots.
		for (int i = 0; i < 1000 && !bots.bots.Any(b => b.name == "CATPrefab(Clone)"); i++)
			Run("wait 5");
		Assert.Contains(bots.bots, b => b.name == "CATPrefab(Clone)");
	}

	[Fact]
	public void KillGivesGoldItemsAndRemovesTheAnimal()
	{
		Turn(2);
		Bot boar = Animal(BotType.BOAR, 0f, -22.5f);
		boar.health = 3;
		Run("key Alpha6", "wait 1", "press Fire1", "wait 4");
		// isPanicState is read from the destroyed boar's C# object, which still holds its fields;
		// only the overloaded == reports the boar as gone.
		Assert.True(boar.isPanicState);
		Assert.True(boar == null);
		Assert.Empty(GameManager.Instance.botController.bots);
		Assert.Equal("100", Get<Text>("Gold").text);
		Assert.Equal("+100 GOLD", Get<Text>("Message").text);
		Assert.Equal(1, Profile.statKilled);
		Assert.Equal(2, Amount(ResType.MEAT_18));
		Assert.Equal(1, Amount(ResType.LEATHER_17));
	}

	[Fact]
	public void LionChasesAndAttacksThePlayer()
	{
		GameManager.Instance.botController.MAX_BOT = 0;
		Bot lion = Animal(BotType.LION, 0f, -27f);
		Run("wait 400");
		Assert.InRange(Vector3.Distance(lion.transform.position, Player.transform.position), 0f, 2.5f);
		// The lion must end within 2.5 units of the player, with hp below the full 1.
		Assert.True(Profile.hp < 1f);
	}

	[Fact]
	public void EnergyFoodAndHunger()
	{
		Profile.energy = 0.5f;
		Run("wait 20");
		// Standing still for 20 waits raises energy from 0.5 to 0.51; moving with Vertical -1 then
		// lowers it.
		Assert.Equal(0.51f, Profile.energy, 3);
		Run("axis Vertical -1", "wait 20", "axis Vertical 0");
		Assert.True(Profile.energy < 0.51f);
		Assert.Equal(0.99f, Profile.food, 3);
		Profile.food = 0f;
		Run("wait 41");
		// With food at 0, 41 more waits leave hp at 0.995.
		Assert.Equal(0.995f, Profile.hp, 3);
	}

	[Fact]
	public void DamageBlinksBeatsAndKills()
	{
		Player.Damage(0.6f);
		Assert.True(Host.Find("HitScreen").activeSelf);
		Assert.True(GameManager.Instance.sndHeartbeat.isPlaying);
		Run("wait 20");
		Assert.False(Host.Find("HitScreen").activeSelf);
		Assert.Equal(0.4f, Get<Image>("HP").fillAmount, 3);
		// After the first hit of 0.6 the HP bar shows 0.4. The second hit of 0.5 would take it to
		// -0.1, yet hp reads exactly 0 and the death screen shows.
		Player.Damage(0.5f);
		Assert.True(Host.Find("DieScreen").activeSelf);
		Assert.Equal(0f, Profile.hp);
		Assert.False(GameManager.Instance.sndHeartbeat.isPlaying);
	}

	[Fact]
	public void GoldLevelUpAndStats()
	{
		Player.AddGold(1200);
		// The Gold label groups the thousands as 1,200, while StatGold and the gold field's
		// ToString further down show 1200.
		Assert.Equal("1,200", Get<Text>("Gold").text);
		Assert.Equal("2", Get<Text>("Level").text);
		Assert.True(Host.Find("LevelUpScreen").activeSelf);
		// While the level-up screen is open, time runs at 0.1 and GoldPanel's scale moves away
		// from 1. Both return to 1 once LevelUpClose is clicked.
		Assert.Equal(0.1f, Time.timeScale);
		Run("wait 1");
		Assert.NotEqual(1f, Host.Find("GoldPanel").transform.localScale.x);
		Run("click LevelUpClose", "wait 5");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, Host.Find("GoldPanel").transform.localScale.x);
		Profile.statTimerH = 30f;
		Run("click StatsButton");
		Assert.Equal("30 HOURS", Get<Text>("StatHours").text);
		// Append adds the raw gold number as a fourth value, so the two sequences line up as
		// StatHP, StatLevel, StatGold and player.gold.
		Assert.Equal(new[] { "100%", "2", "1200", "1200" }, new[] { "StatHP", "StatLevel", "StatGold" }.Select(n => Get<Text>(n).text).Append(Player.player.gold.ToString()));
	}

	[Fact]
	public void ShiftRunsAndJumpPassesItsForce()
	{
		RigidbodyFirstPersonController body = Player.GetComponent<RigidbodyFirstPersonController>();
		Profile.energy = 0.8f;
		Run("press Shift", "wait 2");
		// At energy 0.8, Shift gives a run force of 0.4 and starts a cooldown, shown by
		// RunCooldown and a RunButton with red at 0.5. A second press during the cooldown leaves
		// the force unchanged.
		Assert.Equal(0.4f, body.runForce, 3);
		Assert.True(Get<Image>("RunCooldown").enabled);
		Assert.Equal(0.5f, Get<Image>("RunButton").color.r);
		Run("press Shift", "wait 2");
		Assert.Equal(0.4f, body.runForce, 3);
		Run("wait 60");
		Assert.False(Get<Image>("RunCooldown").enabled);
		float energy = Profile.energy;
		Run("press Jump", "wait 1");
		Assert.True(GameManager.Instance.sndJump.isPlaying);
		// The jump force is compared, to 4 decimals, with the energy read just before the jump,
		// less 0.01.
		Assert.Equal(energy - 0.01f, body.jumpForce, 4);
	}

	[Fact]
	public void FishingNeedsWater()
	{
		Run("key Alpha7", "wait 1", "press Fire1", "wait 2");
		// Fire1 with the fishing pole before any walking gives the no-water message. After 30
		// waits of walking forward, six casts yield 1 to 5 fish, and the last one ends with bad
		// luck.
		Assert.Equal("no water...", Get<Text>("Message").text);
		Run("axis Vertical 1", "wait 30", "axis Vertical 0");
		for (int i = 0; i < 6; i++) Run("press Fire1", "wait 8");
		Assert.InRange(Amount(ResType.FISH_09), 1, 5);
		Assert.Equal("bad luck", Get<Text>("Message").text);
	}

	[Fact]
	public void UnderWaterAndBack()
	{
		RigidbodyFirstPersonController body = Player.GetComponent<RigidbodyFirstPersonController>();
		Run("axis Vertical 1", "wait 30");
		// After 30 waits forward the player steps in water without being under it; 30 more waits
		// put it under, which the fog, skybox, camera and plane checks confirm.
		Assert.True(body.stepSoundInWater);
		Assert.False(Profile.isUnderWater);
		Run("wait 30");
		// Arrays of boxed values are compared element by element with Equals. The fog distances,
		// fog colour, null skybox, clear flags and both plane states must all match in order.
		Assert.Equal(new object[] { -50f, 75f, GameManager.Instance.underWaterFogColor, null, CameraClearFlags.SolidColor, true, false },
			new object[] { RenderSettings.fogStartDistance, RenderSettings.fogEndDistance, RenderSettings.fogColor, RenderSettings.skybox, Player.playerCamera.clearFlags, Host.Find("UnderWaterPlane").activeSelf, Host.Find("WaterPlane").activeSelf });
		// Walking back for 60 waits restores the land fog colour, skybox and clear flags, and
		// swaps the two planes back.
		Run("axis Vertical -1", "wait 60");
		Assert.False(body.stepSoundInWater);
		Assert.Equal(new object[] { GameManager.Instance.envFogColor, GameManager.Instance.skybox, CameraClearFlags.Skybox, false, true },
			new object[] { RenderSettings.fogColor, RenderSettings.skybox, Player.playerCamera.clearFlags, Host.Find("UnderWaterPlane").activeSelf, Host.Find("WaterPlane").activeSelf });
	}

	[Fact]
	public void NightFallsAndSleepSkipsTwelveHours()
	{
		WeatherController weather = Get<WeatherController>("Weather");
		Run("wait 600");
		// After 600 waits timeDay is past 0.5. At that point the checks expect no sun shadows,
		// ambient 0.3, the night sound at 0.75 and the day sound off.
		Assert.True(weather.timeDay > 0.5f);
		Assert.Equal(LightShadows.None, weather.sun.shadows);
		Assert.Equal(0.3f, RenderSettings.ambientIntensity);
		Assert.Equal(0.75f, weather.sndNight[0].volume);
		Assert.False(weather.sndDay[0].enabled);
		float timeDay = weather.timeDay;
		Run("click SleepButton", "wait 1");
		// Sleeping adds half a day, wrapped by % 1: a timeDay of 0.6 becomes 1.1 % 1 = 0.1,
		// checked to 2 places.
		Assert.Equal((timeDay + 0.5f) % 1f, weather.timeDay, 2);
		Assert.True(Host.Find("SleepScreen").activeSelf);
		Run("wait 100");
		Assert.Equal(LightShadows.Hard, weather.sun.shadows);
		Assert.True(weather.sndDay[0].enabled);
	}

	[Fact]
	public void WindFadesOnAtRandom()
	{
		AudioSource wind = Get<AudioSource>("Wind");
		// Waits in steps of 20, for up to 100 rounds, until the wind source turns on. After 120
		// more waits its volume must lie between 0.01 and 0.5.
		for (int i = 0; i < 100 && !wind.enabled; i++) Run("wait 20");
		Assert.True(wind.enabled);
		Run("wait 120");
		Assert.InRange(wind.volume, 0.01f, 0.5f);
	}

	[Fact]
	public void MouseLookMapCameraAndFocus()
	{
		Run("wait 2");
		Assert.Equal(new Vector3(0f, 2.6f, -18.4f).ToString(), Host.Find("DOFTarget").transform.position.ToString());
		Turn(1);
		Run("axis Mouse Y 10", "wait 5", "axis Mouse Y 0", "axis Vertical 1", "wait 5", "axis Vertical 0");
		Assert.Equal(90f, Player.transform.rotation.eulerAngles.y, 2);
		// localEulerAngles.x comes back in 0..360, so 300 stands for a pitch of -60 degrees, since
		// -60 + 360 = 300.
		Assert.Equal(300f, Player.playerCamera.transform.localEulerAngles.x, 2);
		// The map camera must sit 50 units straight above the player.
		Assert.Equal((Player.transform.position + 50f * Vector3.up).ToString(), Host.Find("MapCamera").transform.position.ToString());
	}

	[Fact]
	public void MessageShowsThenClears()
	{
		Player.AddGold(100);
		Assert.Equal("+100 GOLD", Get<Text>("Message").text);
		// The message is still up after 59 waits and cleared after 2 more, so it lasts somewhere
		// between 59 and 61 waits.
		Run("wait 59");
		Assert.Equal("+100 GOLD", Get<Text>("Message").text);
		Run("wait 2");
		Assert.Equal(string.Empty, Get<Text>("Message").text);
	}
}
