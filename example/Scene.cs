/*
 * Builds the whole game scene in code for Program: it makes GameObjects, adds components, and
 * wires their public fields to each other. Build first calls Host.Clear, then makes the managers,
 * ground, resources, player, HUD screens, craft and inventory windows, item and recipe tables,
 * animal prefabs, sounds, and sky. Small helpers at the end each make one named object and return
 * the component the caller stores. Make is the base; Img, Button, Screen, Slots and RecipeSlot
 * build on one another, so the child names "Image", "Text" and "Count" come from them. The order
 * of steps matters where one script's Start reads another's data.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Builds in code the one small scene that Unity would load: land with shallow and deep water, trees
/// and stones, the player, the managers and the HUD. Art and sounds are blank placeholders named
/// after what they stand for; prefabs are kept inactive.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Used both as the animal prefabs' layer index and, shifted, as the player's hit mask: 1
	/// &lt;&lt; 8 = 256. Changing it changes both together.
	/// </summary>
	public const int AnimalLayer = 8;

	public static void Build()
	{
		Host.Clear();
		GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
		ResourceManager rm = new GameObject("ResourceManager").AddComponent<ResourceManager>();
		InventoryController inv = new GameObject("InventoryController").AddComponent<InventoryController>();
		MsgManager msg = new GameObject("MsgManager").AddComponent<MsgManager>();
		BotController bots = new GameObject("BotController").AddComponent<BotController>();

		// Land south of z = -15 (top y 1), shallow water to z = -12 (bottom -0.2), the deep lake over
		// the origin (bottom -3); the water's surface is y = 0.
		Ground("Land", new Vector3(0f, 0f, -60f), new Vector3(200f, 2f, 90f));
		// This box spans z -15 to -12 and y -2.2 to -0.2, so it meets the land's edge and sits
		// just under the water's surface at y 0.
		Ground("Shallows", new Vector3(0f, -1.2f, -13.5f), new Vector3(200f, 2f, 3f));
		// Spans z -12 to 12, and its top is at y -4 + 1 = -3.
		Ground("LakeBed", new Vector3(0f, -4f, 0f), new Vector3(200f, 2f, 24f));
		// Both planes sit at y 0; only the reflective one starts active.
		gm.waterPlaneReflective = Make("WaterPlane", null, 0f, 0f, 0f);
		gm.waterPlaneUnderWater = Make("UnderWaterPlane", null, 0f, 0f, 0f);
		gm.waterPlaneUnderWater.SetActive(false);

		// One stump prefab is shared by both trees. Passing it to Resource is also what makes
		// Resource give them a tree's box.
		GameObject stump = Prefab("StumpPrefab");
		stump.AddComponent<MeshFilter>();
		stump.AddComponent<MeshRenderer>();
		// Trees stand on land (z < -15), taking 3 uses and giving 2 to 4 items each time.
		Resource("Tree1", 0f, -18f, ResType.TIMBER_30, 3, 2, 4, stump);
		Resource("Tree2", -2f, -20f, ResType.TIMBER_30, 3, 2, 4, stump);
		// A null prefab makes Resource treat this as a stone: a box 1.2 wide and 2.4 high.
		Resource("Stone1", 2f, -20f, ResType.STONE_26, 4, 1, 3, null);

		// The player stands on land at (0, 1, -20) facing north (+z), the camera 1.6 above the feet.
		GameObject player = Make("Player", null, 0f, 1f, -20f);
		player.tag = "Player";
		// The box spans 0 to 2 above the transform, which the controller keeps at the feet. It
		// must be on the player object itself, because the controller's ground ray switches off
		// GetComponent<Collider>() while it casts.
		Box(player, new Vector3(0f, 1f, 0f), new Vector3(0.6f, 2f, 0.6f));
		player.AddComponent<Rigidbody>();
		RigidbodyFirstPersonController rfpc = player.AddComponent<RigidbodyFirstPersonController>();
		// The body turns on the mouse's X axis, while the camera's own MouseLook (below) pitches
		// on Y.
		player.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseX;
		Animator anim = player.AddComponent<Animator>();
		PlayerController pc = player.AddComponent<PlayerController>();
		GameObject cam = Make("PlayerCamera", player.transform, 0f, 1.6f, 0f);
		// Camera.main picks the camera tagged MainCamera. The map camera has no tag, so this one
		// is the main camera.
		cam.tag = "MainCamera";
		pc.playerCamera = cam.AddComponent<Camera>();
		cam.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseY;
		// After the player: its Start makes the profile that the weather's Start reads.
		WeatherController weather = new GameObject("Weather").AddComponent<WeatherController>();

		// The arrow is kept inactive and is given only to the bow as its bullet.
		GameObject arrow = Prefab("ArrowPrefab");
		Arrow a = arrow.AddComponent<Arrow>();
		a.speed = 10f;
		a.gravity = 1f;
		arrow.AddComponent<TrailRenderer>();
		// Weapon models and sounds are children of the camera, so they follow the view.
		Transform hand = cam.transform;
		pc.weapons = new PlayerController.WeaponObject[] {
			Weapon(PlayerController.Weapon.ARM, "Arm", 2f, 1, hand, null),
			Weapon(PlayerController.Weapon.AXE, "Axe", 2.5f, 1, hand, null),
			Weapon(PlayerController.Weapon.BOW, "Bow", 2f, 1, hand, arrow),
			Weapon(PlayerController.Weapon.KNIFE, "Knife", 2f, 2, hand, null),
			Weapon(PlayerController.Weapon.PICK, "Pick", 2.5f, 2, hand, null),
			Weapon(PlayerController.Weapon.SWORD, "Sword", 2.5f, 3, hand, null),
			Weapon(PlayerController.Weapon.FISHPOLE, "FishingPole", 3f, 1, hand, null)
		};
		// Layers are named after each weapon's animFire, such as "AxeFire". Each layer's index
		// equals the weapon's position in this array.
		anim.layers = System.Array.ConvertAll(pc.weapons, w => w.animFire);
		// One weight per layer, all starting at 0.
		anim.layerWeights = new float[anim.layers.Length];
		// SetTrigger("Hit") then sends HitEvent to the player object, through the Animator's
		// events map.
		anim.events["Hit"] = new string[] { "HitEvent" };
		pc.anim = anim;
		pc.rfpController = rfpc;
		pc.weatherController = weather;
		// 1 << 8 = 256, the mask bit of AnimalLayer.
		pc.animalLayer = 1 << AnimalLayer;
		pc.recoverySpeed = 0.01f;
		pc.hungerSpeed = 0.01f;
		// Rises from 1 to 1.3 at the half-way point and comes back to 1.
		pc.GoldShakeCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.5f, 1.3f), new Keyframe(1f, 1f));

		// HUD
		pc.txtGold = Label("Gold", Make("GoldPanel", null, 0f, 0f, 0f).transform);
		pc.txtXP = Label("Level", null);
		pc.barHP = Img("HP", Make("HPPanel", null, 0f, 0f, 0f).transform);
		pc.barEnergy = Img("Energy", null);
		pc.barFood = Img("Food", null);
		// The cooldown image is a child of the run button and starts disabled.
		pc.btnRun = Img("RunCooldown", Img("RunButton", null).transform);
		pc.btnRun.enabled = false;
		pc.hitScreen = Img("HitScreen", null).gameObject;
		pc.hitScreen.SetActive(false);
		gm.btnAction = Img("ActionButton", null);
		// The action button's arm sprite is the same object as the arm weapon's sprite.
		gm.btnArm = pc.weapons[0].sprite;
		gm.btnCraft = Art("Craft");
		inv.weaponImg = Img("WeaponImage", null);
		gm.craftProgress = Img("CraftProgress", null);
		// Stays hidden until GameManager.ShowCraftProgress(true).
		gm.craftProgress.gameObject.SetActive(false);
		gm.objectInfoPanel = Make("ObjectInfo", null, 0f, 0f, 0f);
		gm.txtObjectName = Label("ObjectName", gm.objectInfoPanel.transform);
		gm.barObjectLeft = Img("ObjectLeft", gm.objectInfoPanel.transform);
		// Hidden until SetObjectInfoGUI turns it on.
		gm.objectInfoPanel.SetActive(false);
		msg.txtMsg = Label("Message", null);
		gm.dieScreen = Img("DieScreen", null).gameObject;
		gm.dieScreen.SetActive(false);
		gm.lvlUpScreen = Screen("LevelUpScreen", "LevelUpClose");
		// The level-up effect object starts inactive and is handed to the trigger on the level-up
		// screen.
		OnEnableTrigger trigger = gm.lvlUpScreen.AddComponent<OnEnableTrigger>();
		trigger.targetObject = Make("LevelUpFX", null, 0f, 0f, 0f);
		trigger.targetObject.SetActive(false);
		gm.sleepScreen = Screen("SleepScreen", "SleepClose");
		// The sleep button is at the root, not on the sleep screen, and calls weather.SkipTime.
		Button("SleepButton", null, weather.SkipTime);
		GameObject stats = Screen("StatsPanel", "StatsClose");
		pc.txtStat_hp = Label("StatHP", stats.transform);
		pc.txtStat_energy = Label("StatEnergy", stats.transform);
		pc.txtStat_food = Label("StatFood", stats.transform);
		pc.txtStat_xp = Label("StatLevel", stats.transform);
		pc.txtStat_gold = Label("StatGold", stats.transform);
		pc.txtStat_survived = Label("StatHours", stats.transform);
		pc.txtStat_animalskilled = Label("StatKilled", stats.transform);
		pc.txtStat_crafteditems = Label("StatCrafted", stats.transform);
		pc.txtStat_walked = Label("StatWalked", stats.transform);
		pc.txtStat_treescut = Label("StatTrees", stats.transform);
		pc.txtStat_oreminedd = Label("StatOre", stats.transform);
		// The panel is shown first, then its texts are refreshed.
		Button("StatsButton", null, () => { stats.SetActive(true); pc.UpdatePlayerPanelStats(); });

		// Craft window
		GameObject craft = Screen("CraftWindow", "CraftClose");
		// The window opens first, then InitRecepies fills it.
		Button("CraftOpen", null, () => { craft.SetActive(true); rm.InitRecepies(); });
		rm.btnTools = Button("Tools", craft.transform, null).GetComponent<Image>();
		rm.btnWeapons = Button("Weapons", craft.transform, null).GetComponent<Image>();
		rm.btnPotions = Button("Potions", craft.transform, null).GetComponent<Image>();
		rm.btnHouse = Button("House", craft.transform, null).GetComponent<Image>();
		// The window opens on Tools, so only that category starts opaque.
		rm.btnWeapons.color = rm.btnPotions.color = rm.btnHouse.color = new Color(1f, 1f, 1f, 0f);
		// The six craft slots, Slot0 to Slot5, each get an Image and a Text child.
		gm.panelSlots = Make("Slots", craft.transform, 0f, 0f, 0f);
		rm.slots = Slots("Slot", 6, gm.panelSlots.transform);
		rm.emptyCell = Art("EmptyCell");
		// R2 has two ingredient slots and R3 has three, matching the ingredient counts that the
		// recipe tables below use.
		rm.r2_panel = Make("Recipe2", craft.transform, 0f, 0f, 0f);
		Label("Info", rm.r2_panel.transform);
		// Each recipe slot holds resImg, Text, and an Image with a Count label under it.
		rm.btn_r2_rec_0 = RecipeSlot("R2Item0", rm.r2_panel.transform);
		rm.btn_r2_rec_1 = RecipeSlot("R2Item1", rm.r2_panel.transform);
		rm.btn_r2_rec_res = RecipeSlot("R2Result", rm.r2_panel.transform);
		rm.btn_r2_craft = Button("R2Craft", rm.r2_panel.transform, null).gameObject;
		rm.btn_r2_cancel = Button("R2Cancel", rm.r2_panel.transform, null).gameObject;
		rm.r3_panel = Make("Recipe3", craft.transform, 0f, 0f, 0f);
		Label("Info", rm.r3_panel.transform);
		rm.btn_r3_rec_0 = RecipeSlot("R3Item0", rm.r3_panel.transform);
		rm.btn_r3_rec_1 = RecipeSlot("R3Item1", rm.r3_panel.transform);
		rm.btn_r3_rec_2 = RecipeSlot("R3Item2", rm.r3_panel.transform);
		rm.btn_r3_rec_res = RecipeSlot("R3Result", rm.r3_panel.transform);
		rm.btn_r3_craft = Button("R3Craft", rm.r3_panel.transform, null).gameObject;
		rm.btn_r3_cancel = Button("R3Cancel", rm.r3_panel.transform, null).gameObject;

		// Inventory and its item info panel
		GameObject invPanel = Screen("InventoryPanel", "InventoryClose");
		// InitInventory runs after the panel opens. It drops empty stacks and redraws the slots.
		Button("InventoryOpen", null, () => { invPanel.SetActive(true); inv.InitInventory(); });
		// Eight slots, Inv0 to Inv7. InitInventory loops over slots.Length, so items past the
		// eighth get no slot, and it finds each slot's "Image" and "Text" children by those names.
		inv.slots = Slots("Inv", 8, invPanel.transform);
		// The info panel sits at the root, not inside the inventory panel, and starts hidden.
		GameObject info = Make("ItemInfo", null, 0f, 0f, 0f);
		ItemInfoPanel itemInfo = info.AddComponent<ItemInfoPanel>();
		itemInfo.inventoryPanel = invPanel;
		itemInfo.itemIcon = Img("ItemIcon", info.transform);
		itemInfo.itemTitle = Label("ItemTitle", info.transform);
		itemInfo.itemAmount = Label("ItemAmount", info.transform);
		itemInfo.itemDescription = Label("ItemDescription", info.transform);
		Button("Use", info.transform, itemInfo.UseCurentItem);
		Button("Remove", info.transform, itemInfo.RemoveCurentItem);
		Button("Close", info.transform, itemInfo.CloseItemInfoPanel);
		info.SetActive(false);
		inv.itemInfoPanel = itemInfo;

		// Resources, buildings and recipes
		rm.resources = new ResourceItem[] {
			Entry(ResType.TIMBER_30, "Wood", ItemType.RESOURCE, 0),
			Entry(ResType.STONE_26, "Stone", ItemType.RESOURCE, 0),
			Entry(ResType.FIBER_08, "Fiber", ItemType.RESOURCE, 0),
			Entry(ResType.LEATHER_17, "Leather", ItemType.RESOURCE, 0),
			Entry(ResType.MEAT_18, "Meat", ItemType.FOOD, 30),
			Entry(ResType.FISH_09, "Fish", ItemType.FOOD, 20),
			Entry(ResType.HEALTH_POTION_15, "Health potion", ItemType.FOOD, 50),
			Entry(ResType.HEALTH_PACK_14, "Health pack", ItemType.FOOD, 80),
			Entry(ResType.AXE_00, "Axe", ItemType.WEAPON, (int)PlayerController.Weapon.AXE),
			Entry(ResType.PICK_21, "Pick", ItemType.WEAPON, (int)PlayerController.Weapon.PICK),
			Entry(ResType.FISH_POD_10, "Fishing pole", ItemType.WEAPON, (int)PlayerController.Weapon.FISHPOLE),
			Entry(ResType.BOW_02, "Bow", ItemType.WEAPON, (int)PlayerController.Weapon.BOW),
			Entry(ResType.KNIFE_16, "Knife", ItemType.WEAPON, (int)PlayerController.Weapon.KNIFE),
			Entry(ResType.SWORD_28, "Sword", ItemType.WEAPON, (int)PlayerController.Weapon.SWORD),
			Building(ResType.WALL_31, "Wall"),
			Building(ResType.FLOOR_12, "Floor")
		};
		// Ingredients come as type and count pairs: the axe takes 2 timber and 1 stone.
		rm.recipiesTools = new Recipe[] {
			Recipe(ResType.AXE_00, ResType.TIMBER_30, 2, ResType.STONE_26, 1),
			Recipe(ResType.PICK_21, ResType.TIMBER_30, 2, ResType.STONE_26, 2, ResType.FIBER_08, 1),
			Recipe(ResType.FISH_POD_10, ResType.TIMBER_30, 1, ResType.FIBER_08, 2)
		};
		rm.recipiesWeapons = new Recipe[] {
			Recipe(ResType.BOW_02, ResType.TIMBER_30, 2, ResType.FIBER_08, 2),
			Recipe(ResType.KNIFE_16, ResType.STONE_26, 1, ResType.TIMBER_30, 1),
			Recipe(ResType.SWORD_28, ResType.TIMBER_30, 1, ResType.STONE_26, 3, ResType.LEATHER_17, 1)
		};
		rm.recipiesPotions = new Recipe[] {
			Recipe(ResType.HEALTH_POTION_15, ResType.FISH_09, 1, ResType.FIBER_08, 1),
			Recipe(ResType.HEALTH_PACK_14, ResType.MEAT_18, 1, ResType.LEATHER_17, 1, ResType.FIBER_08, 1)
		};
		rm.recipiesHouse = new Recipe[] {
			Recipe(ResType.WALL_31, ResType.TIMBER_30, 3, ResType.STONE_26, 1),
			Recipe(ResType.FLOOR_12, ResType.TIMBER_30, 2, ResType.FIBER_08, 1, ResType.STONE_26, 1)
		};

		// Animals spawn 5 to 10 units from the player and go past 30 units.
		bots.playerTransform = player.transform;
		bots.bots = new System.Collections.Generic.List<GameObject>();
		bots.MIN_RADIUS = 5f;
		bots.MAX_RADIUS = 10f;
		// A squared distance: 30 × 30 = 900.
		bots.DELETE_RADIUS_SQR = 900f;
		bots.MAX_BOT = 6;
		// The lion is the only aggressive animal. The cat gets an empty drop list.
		bots.botPrefabs = new BotController.BotPrefab[] {
			Animal(BotType.BOAR, false, new Item(ResType.MEAT_18, 2), new Item(ResType.LEATHER_17, 1)),
			Animal(BotType.GOAT, false, new Item(ResType.MEAT_18, 1)),
			Animal(BotType.SHEEP, false, new Item(ResType.MEAT_18, 1), new Item(ResType.LEATHER_17, 1)),
			Animal(BotType.LION, true, new Item(ResType.LEATHER_17, 2)),
			Animal(BotType.CAT, false),
			Animal(BotType.FISH, false, new Item(ResType.FISH_09, 1))
		};

		gm.playerController = pc;
		gm.botController = bots;
		gm.sndCraft = Sound("sndCraft", null);
		gm.sndCutTree = Sound("sndCutTree", null);
		gm.sndFX = Sound("sndFX", null);
		gm.sndGetCoins = Sound("sndGetCoins", null);
		gm.sndHeartbeat = Sound("sndHeartbeat", null);
		gm.sndHit = Sound("sndHit", null);
		gm.sndJump = Sound("sndJump", null);
		gm.sndMine = Sound("sndMine", null);
		gm.sndPunch = Sound("sndPunch", null);
		// The skybox and fog colour go on both the manager and RenderSettings, so they are set
		// from the first frame. The underwater colours are only stored.
		gm.skybox = new Material { name = "Skybox" };
		gm.envFogColor = new Color(0.7f, 0.8f, 0.9f);
		gm.underWaterBackColor = new Color(0.1f, 0.3f, 0.4f);
		gm.underWaterFogColor = new Color(0.1f, 0.35f, 0.45f);
		RenderSettings.skybox = gm.skybox;
		RenderSettings.fogColor = gm.envFogColor;

		// Sky, sounds of day and night, wind, the map camera and the depth-of-field target
		weather.sun = Make("Sun", null, 0f, 0f, 0f).AddComponent<Light>();
		weather.sun.shadows = LightShadows.Hard;
		weather.sndDay = new AudioSource[] { Sound("sndDayBirds", null) };
		weather.sndNight = new AudioSource[] { Sound("sndNightCrickets", null) };
		Wind wind = Make("Wind", null, 0f, 0f, 0f).AddComponent<Wind>();
		wind.timeDelay = 10f;
		// Disabled, so Show, which lists only enabled sources, leaves it out.
		AudioSource windSound = wind.gameObject.AddComponent<AudioSource>();
		windSound.enabled = false;
		windSound.volume = 0f;
		// 50 above the origin, following the player. It has no MainCamera tag.
		CameraMapController map = Make("MapCamera", null, 0f, 50f, 0f).AddComponent<CameraMapController>();
		map.gameObject.AddComponent<Camera>();
		map.target = player.transform;
		DynamicDOF dof = Make("DepthOfField", null, 0f, 0f, 0f).AddComponent<DynamicDOF>();
		dof.origin = cam.transform;
		dof.target = Make("DOFTarget", null, 0f, 0f, 0f);
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent. With a
	/// null parent they are world coordinates.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x, float y, float z)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// An inactive root object that callers add components to.
	/// </summary>
	static GameObject Prefab(string name)
	{
		GameObject g = Make(name, null, 0f, 0f, 0f);
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// A sprite that carries only a name.
	/// </summary>
	static Sprite Art(string name)
	{
		return new Sprite { name = name };
	}

	/// <summary>
	/// The clip is given the object's name.
	/// </summary>
	static AudioSource Sound(string name, Transform parent)
	{
		AudioSource s = Make(name, parent, 0f, 0f, 0f).AddComponent<AudioSource>();
		s.clip = new AudioClip { name = name };
		return s;
	}

	static Text Label(string name, Transform parent)
	{
		return Make(name, parent, 0f, 0f, 0f).AddComponent<Text>();
	}

	/// <summary>
	/// Each image gets its own sprite named after the object.
	/// </summary>
	static Image Img(string name, Transform parent)
	{
		Image image = Make(name, parent, 0f, 0f, 0f).AddComponent<Image>();
		image.sprite = Art(name);
		return image;
	}

	/// <summary>
	/// Every button is built on an Img, so callers can GetComponent&lt;Image&gt;() on it, as the
	/// craft category buttons do. A null onClick adds no listener.
	/// </summary>
	static Button Button(string name, Transform parent, UnityAction onClick)
	{
		Button b = Img(name, parent).gameObject.AddComponent<Button>();
		if (onClick != null) b.onClick.AddListener(onClick);
		return b;
	}

	/// <summary>
	/// A hidden screen with a button that closes it.
	/// </summary>
	static GameObject Screen(string name, string closeName)
	{
		// The close button's lambda captures this screen and hides it.
		GameObject screen = Img(name, null).gameObject;
		Button(closeName, screen.transform, () => screen.SetActive(false));
		screen.SetActive(false);
		return screen;
	}

	/// <summary>
	/// Slot names run from name + 0 to name + (count - 1).
	/// </summary>
	static GameObject[] Slots(string name, int count, Transform parent)
	{
		GameObject[] slots = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			slots[i] = Button(name + i, parent, null).gameObject;
			Img("Image", slots[i].transform);
			Label("Text", slots[i].transform);
		}
		return slots;
	}

	static GameObject RecipeSlot(string name, Transform parent)
	{
		GameObject slot = Make(name, parent, 0f, 0f, 0f);
		Img("resImg", slot.transform);
		Label("Text", slot.transform);
		Label("Count", Img("Image", slot.transform).transform);
		return slot;
	}

	static BoxCollider Box(GameObject g, Vector3 center, Vector3 size)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		return box;
	}

	/// <summary>
	/// The "Ground" tag is what the controller's ray needs before it moves the feet onto the hit
	/// point.
	/// </summary>
	static void Ground(string name, Vector3 position, Vector3 size)
	{
		GameObject g = Make(name, null, position.x, position.y, position.z);
		g.tag = "Ground";
		Box(g, Vector3.zero, size);
	}

	/// <summary>
	/// A tree or stone on the land; a tree's box is 5 high, a stone's 2.4.
	/// </summary>
	static void Resource(string name, float x, float z, ResType resType, int uses, int min, int max, GameObject prefab)
	{
		// y 1 is the land's top, so the resource stands on it.
		GameObject g = Make(name, null, x, 1f, z);
		g.tag = "Res";
		g.AddComponent<MeshFilter>().mesh = new Mesh { name = name };
		g.AddComponent<MeshRenderer>();
		// Tree or stone is chosen only by whether a prefab is given.
		bool tree = prefab != null;
		float height = tree ? 5f : 2.4f, width = tree ? 0.8f : 1.2f;
		// The box is centred at half its height, so its bottom is at the transform: a tree spans y
		// 1 to 6.
		Box(g, new Vector3(0f, height / 2f, 0f), new Vector3(width, height, width));
		Res res = g.AddComponent<Res>();
		res.resType = resType;
		res.useCountMax = uses;
		res.amountMin = min;
		res.amountMax = max;
		res.prefab = prefab;
	}

	static PlayerController.WeaponObject Weapon(PlayerController.Weapon type, string name, float distance, int force, Transform hand, GameObject bullet)
	{
		PlayerController.WeaponObject w = new PlayerController.WeaponObject();
		w.weaponType = type;
		w.sprite = Art(name);
		// The model is placed 0.3 right, 0.3 down and 0.5 ahead of the camera.
		w.model = Make(name + "Model", hand, 0.3f, -0.3f, 0.5f);
		w.damageDistance = distance;
		w.weaponForce = force;
		w.bullet = bullet;
		// Must match the Animator layer names set up from these in Build.
		w.animFire = name + "Fire";
		w.delay = 0.3f;
		w.snd = Sound("snd" + name, hand);
		return w;
	}

	static ResourceItem Entry(ResType resType, string name, ItemType itemType, int param)
	{
		ResourceItem r = new ResourceItem();
		r.resType = resType;
		// The enum's name, such as "AXE_00".
		r.idKey = resType.ToString();
		r.name = name;
		// For example, "Meat: food".
		r.description = name + ": " + itemType.ToString().ToLower();
		r.itemType = itemType;
		r.param = param;
		r.icon = Art(name);
		return r;
	}

	static ResourceItem Building(ResType resType, string name)
	{
		// A building has two inactive prefabs: name + "Prefab" and name + "Ghost", the latter for
		// build mode.
		ResourceItem r = Entry(resType, name, ItemType.BUILDING, 0);
		r.prefab = Prefab(name + "Prefab");
		r.prefabBuildMode = Prefab(name + "Ghost");
		return r;
	}

	/// <summary>
	/// One of the result from ingredients given as type and count pairs.
	/// </summary>
	static Recipe Recipe(ResType result, params object[] ingredients)
	{
		Recipe recipe = new Recipe();
		recipe.result = new Item(result, 1);
		// Length / 2 rounds down, so an odd trailing value is ignored.
		recipe.items = new RecItem[ingredients.Length / 2];
		for (int i = 0; i < recipe.items.Length; i++)
		{
			// The unboxing casts need exactly a ResType and an int at each pair; any other type
			// throws InvalidCastException.
			recipe.items[i].itemType = (ResType)ingredients[2 * i];
			recipe.items[i].itemNum = (int)ingredients[2 * i + 1];
		}
		return recipe;
	}

	/// <summary>
	/// Its model faces backwards (reverseDir -1), so the point its attack ray leaves from is turned.
	/// </summary>
	static BotController.BotPrefab Animal(BotType type, bool aggressive, params Item[] items)
	{
		// For example, "BOARPrefab", inactive.
		GameObject g = Prefab(type.ToString() + "Prefab");
		g.tag = "Animal";
		// Must equal AnimalLayer so that the player's 256 mask hits it.
		g.layer = AnimalLayer;
		Box(g, new Vector3(0f, 0.6f, 0f), new Vector3(1f, 1.2f, 1.6f));
		g.AddComponent<Rigidbody>();
		g.AddComponent<AudioSource>();
		Bot bot = g.AddComponent<Bot>();
		bot.anim = g.AddComponent<Animator>();
		bot.items = items;
		bot.isAgressive = aggressive;
		// A hunter decides twice a second, so its chase keeps to the player.
		bot.delay = aggressive ? 0.5f : 3f;
		// Aggressive animals move at 1, the rest at 0.5.
		bot.mobility = aggressive ? 1f : 0.5f;
		bot.reverseDir = -1f;
		bot.rotationSpeed = 3f;
		bot.damageMax = 0.2f;
		bot.damageDist = 3f;
		bot.sndIdle = new AudioClip { name = "Idle" };
		bot.sndHit = new AudioClip { name = "Hit" };
		bot.sndDie = new AudioClip { name = "Die" };
		bot.sndAttack = new AudioClip { name = "Attack" };
		bot.rayPoint = Make("rayPoint", g.transform, 0f, 0.5f, 0f).transform;
		bot.rayPoint.localRotation = Quaternion.Euler(0f, 180f, 0f);
		// Pairs the bot type with its inactive prefab object for the spawner.
		BotController.BotPrefab prefab = new BotController.BotPrefab();
		prefab.botType = type;
		prefab.botGameObject = g;
		return prefab;
	}
}
