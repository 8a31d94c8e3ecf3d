/*
 * Drives the first-person player each frame: Update advances play statistics, tracks the water
 * level, reads input, drains energy and food, and moves the build ghost. Clicks go through the
 * playerAction delegate, which holds WeaponAction normally and Build while an item is being
 * placed; SetBuildMode, Build and CancelBuild swap between the two. An attack runs in two phases:
 * Fire starts the Hit animation and a cooldown, and the clip's HitEvent later spawns a projectile
 * or strikes and gathers. Stats live in the PlayerProfile created in Start, and the HUD bars and
 * texts are refreshed from it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
public class PlayerController : MonoBehaviour
{
	public GameObject hitScreen;
	public Animator anim;
	/// <summary>
	/// Picks the entry of weapons that GetCurrentWeaponObject returns; change it through SetWeapon
	/// so that the animator layer, the model, the reach and the HUD stay in step.
	/// </summary>
	public Weapon currentWeapon = Weapon.ARM;
	/// <summary>
	/// One selectable weapon as set up in the Inspector; lookups match it by weaponType.
	/// </summary>
	[System.Serializable]
	public class WeaponObject
	{
		public Sprite sprite;
		public Weapon weaponType;
		public GameObject model;
		/// <summary>
		/// Copied into actionDistance when the weapon is selected, setting both the gathering reach
		/// and the distance of the strike sphere.
		/// </summary>
		public float damageDistance;
		public int weaponForce;
		public GameObject bullet;
		public string animFire;
		public float delay;
		public AudioSource snd;
		/// <summary>
		/// Aim stored by Fire and read later by SpawnProjectile, because the projectile only
		/// appears when the animation event fires, not at the click.
		/// </summary>
		private Vector3 _direction;
		/// <summary>
		/// Shots left; PlayerController.Fire takes one per attack and does nothing at zero.
		/// </summary>
		public int num = 1000;
		/// <summary>
		/// Cleared by the Delay coroutine for this weapon's delay seconds, which blocks repeated
		/// attacks.
		/// </summary>
		public bool canFire = true;

		public void SetActive(bool isActive)
		{
			//show model
			if (model != null) model.SetActive(isActive);
			// Selecting a weapon again clears any cooldown still running on it.
			canFire = true;
		}
		public void Fire(Vector3 direction)
		{
			if (snd != null)
			{
				snd.Play();
			}
			_direction = direction;
			// The Hit trigger plays the attack clip, and its HitEvent does the actual damage or
			// spawn.
			GameManager.Instance.playerController.anim.SetTrigger("Hit");
		}
		public bool SpawnProjectile()
		{
			if (bullet != null)
			{
				// Spawned along the stored aim, offset from the model by that vector (one unit
				// when it is the camera's unit forward), and facing the aim.
				Instantiate(bullet, model.transform.position + _direction, Quaternion.LookRotation(_direction));
				return true;
			}
			return false;
		}
		public void ActivateWeaponLayer()
		{
			// animFire names an animator layer; weight 1 lets that layer override the base, and
			// DeactivateWeaponLayer sets it back to 0.
			GameManager.Instance.playerController.anim.SetLayerWeight(GameManager.Instance.playerController.anim.GetLayerIndex(animFire), 1f);
		}
		public void DeactivateWeaponLayer()
		{
			GameManager.Instance.playerController.anim.SetLayerWeight(GameManager.Instance.playerController.anim.GetLayerIndex(animFire), 0f);
		}
	}
	private delegate void PlayerAction();

	[System.Serializable]
	public enum Weapon
	{
		AXE, PICK, KNIFE, SWORD, BOW, ARM, FISHPOLE
	}
	public WeaponObject[] weapons;
	//+++++ BUILD ++++
	// link to Build prefab
	private GameObject build_prefab;
	// link to prefab
	private GameObject build_prefabPut;
	//tmp version of the build
	private GameObject build_tmp;
	/// <summary>
	/// Recomputed by UpdateBuild on every other frame; Build places nothing while it is false.
	/// </summary>
	private bool isCanBuild = false;
	private ResourceItem build_resItem;
	//++++ Player Stats ++++
	public Text txtGold;
	public Text txtXP;
	public Image barHP;
	public Image barEnergy;
	public Image barFood;
	public float recoverySpeed;
	public float hungerSpeed;
	/// <summary>
	/// Counts seconds; each 2-second tick either drains food or, once food is empty, deals damage.
	/// </summary>
	private float _hungerTimer = 0f;

	/// <summary>
	/// Reach used by the gathering rays and the strike sphere; each weapon's damageDistance
	/// overwrites it on selection.
	/// </summary>
	public float actionDistance = 2.5f;

	/// <summary>
	/// Invoked on Fire1 release; holds WeaponAction normally and Build while an item is being
	/// placed.
	/// </summary>
	private PlayerAction playerAction;
	//savable object
	public PlayerProfile player;
	public Camera playerCamera;
	/// <summary>
	/// Lets the first UpdateTxtGold call set the XP text without showing the level-up screen.
	/// </summary>
	private bool firstLoad = true;
	public int weaponForce = 1;

	private float updateGUITimer = 0;
	public WeatherController weatherController;

	public Text txtStat_hp;
	public Text txtStat_energy;
	public Text txtStat_food;
	public Text txtStat_xp;
	public Text txtStat_gold;

	public Text txtStat_survived;
	public Text txtStat_animalskilled;
	public Text txtStat_crafteditems;
	public Text txtStat_walked;
	public Text txtStat_treescut;
	public Text txtStat_oreminedd;

	/// <summary>
	/// Keeps a gold change during a running shake from starting a second shake.
	/// </summary>
	bool _txtGoldIsShaked = false;
	public AnimationCurve GoldShakeCurve;
	bool _txtHPIsShaked = false;

	public UnityStandardAssets.Characters.FirstPerson.RigidbodyFirstPersonController rfpController;
	public Image btnRun;
	/// <summary>
	/// Player positions in the previous and current frame; StatsUpdate adds the horizontal distance
	/// between them to statWalked.
	/// </summary>
	private Vector3 stats_positionOld = Vector3.zero;
	private Vector3 stats_positionNew = Vector3.zero;

	/// <summary>
	/// False while the 3-second cooldown of the Run coroutine counts down.
	/// </summary>
	private bool canRun = true;


	/// <summary>
	/// Hiding the screen first lets a hit during an active flash restart it; each flash lasts 0.05
	/// s.
	/// </summary>
	IEnumerator BlinkHitScreen()
	{
		if (hitScreen.activeSelf) hitScreen.SetActive(false);
		hitScreen.SetActive(true);
		yield return new WaitForSeconds(0.05f);
		hitScreen.SetActive(false);
	}

	/// <summary>
	/// Ammo, energy (0.1, clamped at 0) and the cooldown are charged at the click; the damage waits
	/// for HitEvent.
	/// </summary>
	public void Fire()
	{
		WeaponObject wo = GetCurrentWeaponObject();
		if (wo.num > 0)
		{
			wo.num--;
			wo.Fire(Camera.main.transform.forward);
			player.energy -= 0.1f;
			if (player.energy < 0f) player.energy = 0f;
			StartCoroutine("Delay", wo.delay);
		}
	}

	private Collider[] hitResult;
	public LayerMask animalLayer;

	/// <summary>
	/// The weapon is captured before the wait, so switching weapons during the delay still
	/// re-enables the one that fired.
	/// </summary>
	private IEnumerator Delay(float time)
	{
		WeaponObject wo = GetCurrentWeaponObject();
		if (wo != null) wo.canFire = false;
		yield return new WaitForSeconds(time);
		if (wo != null) wo.canFire = true;
	}

	/// <summary>
	/// Linear search returning the first weapon entry whose type matches currentWeapon, or null
	/// when none does.
	/// </summary>
	public WeaponObject GetCurrentWeaponObject()
	{
		foreach (WeaponObject wo in weapons)
		{
			if (wo.weaponType == currentWeapon)
			{
				return wo;
			}
		}
		return null;
	}

	public void SetDefaultWeapon()
	{
		SetWeapon(Weapon.ARM);
	}

	/// <summary>
	/// Turns off the old weapon's animator layer before switching, shows only the new model, then
	/// takes its reach and force and puts its sprite on the HUD; ARM hides the inventory weapon
	/// icon.
	/// </summary>
	public void SetWeapon(Weapon weapon)
	{
		WeaponObject currW = GetCurrentWeaponObject();
		if (currW != null) currW.DeactivateWeaponLayer();

		currentWeapon = weapon;
		EnableWeapon(currentWeapon);
		Debug.LogWarning("SELECT WEAPON: " + currentWeapon.ToString());

		currW = GetCurrentWeaponObject();
		
		currW.ActivateWeaponLayer();
		if (currW != null)
		{
			actionDistance = currW.damageDistance;
			weaponForce = currW.weaponForce;
		}

		if (currW.weaponType == Weapon.ARM)
		{
			InventoryController.Instance.weaponImg.enabled = false;
		}
		else
		{
			InventoryController.Instance.weaponImg.enabled = true;
			InventoryController.Instance.weaponImg.sprite = currW.sprite;
		}
		GameManager.Instance.btnAction.sprite = currW.sprite;
	}

	private void EnableWeapon(Weapon weaponType)
	{
		foreach (WeaponObject wo in weapons)
		{
			//show model
			wo.SetActive(wo.weaponType == weaponType);
		}
	}

	public void SetBuildMode(ResourceItem resItem)
	{
		// A placement already under way is dropped, with its ghost.
		if (build_tmp != null) CancelBuild();
		build_resItem = resItem;
		// A null build-mode prefab leaves build_prefab holding the previous item's ghost.
		if (resItem.prefabBuildMode != null) build_prefab = resItem.prefabBuildMode;
		if (resItem.prefab != null) build_prefabPut = resItem.prefab;

		// The ghost follows the view through UpdateBuild until Build or CancelBuild destroys it.
		build_tmp = Instantiate(build_prefab);

		SetWeapon(Weapon.ARM);
		// Clicks now place the item instead of attacking.
		playerAction += Build;
		playerAction -= WeaponAction;
	}

	private void UpdateBuild()
	{
		// Runs on even frames only, and only while a ghost exists.
		if (Time.frameCount % 2 == 0 && build_tmp != null)
		{
			GameManager.Instance.btnAction.sprite = GameManager.Instance.btnCraft;

			isCanBuild = true;
			// These items start as unplaceable and can be placed only when the ray hits Ground or
			// Res; any other item can also be placed in mid-air 7 units ahead.
			if (build_resItem.resType == ResType.BED_01 || build_resItem.resType == ResType.TABLE_29 || build_resItem.resType == ResType.MEDIUM_TABLE_19 || build_resItem.resType == ResType.SMALL_TABLE_24 || build_resItem.resType == ResType.FLOOR_12 || build_resItem.resType == ResType.CORN_SEED_07 || build_resItem.resType == ResType.CARROT_SEED_05 || build_resItem.resType == ResType.SUNFLOWER_SEED_27)
			{
				isCanBuild = false;
			}

			Vector3 buildPos = Camera.main.transform.position + Camera.main.transform.forward * 7f;
			RaycastHit hit;
			if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, 7f))
			{
				if (hit.collider.tag == "Ground" || hit.collider.tag == "Res")
				{
					isCanBuild = true;
					buildPos = hit.point;
				}
			}

			// The rotation faces from the build point back toward the player.
			Quaternion newRotation = Quaternion.LookRotation(transform.position - buildPos);
			build_tmp.transform.position = buildPos;
			// Yaw is snapped down to 45° steps: for 100°, (int)100 / 45 = 2, giving 90°.
			int grad = ((int)newRotation.eulerAngles.y / 45) * 45;
			build_tmp.transform.rotation = Quaternion.Euler(0, grad, 0);
		}
	}

	/// <summary>
	/// Places the real prefab where the ghost stands, restores weapon clicks and takes one unit
	/// from the first matching inventory stack.
	/// </summary>
	private void Build()
	{
		if (isCanBuild)
		{
			Instantiate(build_prefabPut, build_tmp.transform.position, build_tmp.transform.rotation);
			GameManager.Instance.sndCraft.Play();
			Destroy(build_tmp);

			playerAction -= Build;
			playerAction += WeaponAction;

			//remove amount
			int indexItem = -1;
			foreach (Item item in InventoryController.Instance.playerItems)
			{
				if (item.resType == build_resItem.resType)
				{
					item.amount--;
					if (item.amount == 0)
					{
						// A stack that reaches zero is removed from the list after the loop.
						indexItem = InventoryController.Instance.playerItems.IndexOf(item);
					}
					break;
				}
			}
			if (indexItem != -1)
			{
				InventoryController.Instance.playerItems.RemoveAt(indexItem);
			}

			GameManager.Instance.btnAction.sprite = GameManager.Instance.btnArm;
			SetWeapon(Weapon.ARM);
		}
	}

	private void CancelBuild()
	{
		Destroy(build_tmp);

		playerAction -= Build;
		playerAction += WeaponAction;
	}

	void Start()
	{
		// A fresh profile with hp, energy and food at 1 and gold and XP at 0.
		player = ScriptableObject.CreateInstance<PlayerProfile>();
		player.Init(1, 1, 1, 0, 0);

		playerAction += WeaponAction; //+= - to add, -= - to remove
		// This first UpdateTxtGold call clears firstLoad, so no level-up screen appears at start.
		UpdateAllPlayerStats();

		stats_positionNew = transform.position;
		stats_positionOld = transform.position;

		EnableWeapon(Weapon.ARM);
		SetWeapon(Weapon.ARM);
	}

	void UpdateAllPlayerStats()
	{
		UpdateTxtGold();
		UpdateBarHP();
		UpdateBarEnergy();
		UpdateBarFood();
	}

	public void UpdatePlayerPanelStats()
	{
		// Fractions are shown as whole percents, truncated: hp 0.756 gives 75%.
		txtStat_hp.text = ((int)(player.hp * 100)).ToString() + "%";
		txtStat_energy.text = ((int)(player.energy * 100)).ToString() + "%";
		txtStat_food.text = ((int)(player.food * 100)).ToString() + "%";
		txtStat_xp.text = player.xp.ToString();
		txtStat_gold.text = player.gold.ToString();

		txtStat_survived.text = ((int)player.statTimerH).ToString() + " HOURS";
		txtStat_animalskilled.text = player.statKilled.ToString();
		txtStat_crafteditems.text = player.statCraftedItems.ToString();
		txtStat_walked.text = ((int)player.statWalked).ToString() + " M";
		txtStat_treescut.text = player.statTreesCut.ToString();
		txtStat_oreminedd.text = player.statOreMined.ToString();
	}

	/// <summary>
	/// Puts a comma before every third digit counted from the right: for 12345 the digit at i=2
	/// gets one, giving 12,345; 123 gets none because i=0 is excluded.
	/// </summary>
	public void UpdateTxtGold()
	{
		string txtGoldNew = string.Empty;
		string altTxt = player.gold.ToString();
		for (int i = altTxt.Length - 1; i > -1; i--)
		{
			if ((altTxt.Length - i) % 3 == 0 && i > 0)
			{
				txtGoldNew = ("," + altTxt[i].ToString()) + txtGoldNew;
			}
			else
			{
				txtGoldNew = altTxt[i].ToString() + txtGoldNew;
			}
		}
		if (txtGold.text != txtGoldNew)
		{
			if (!_txtGoldIsShaked) StartCoroutine("TxtGoldShake");
		}
		txtGold.text = txtGoldNew;

		string txtXPOld = txtXP.text;
		// XP comes from gold by integer division: 1200 gold gives 2.
		player.xp = player.gold / 500;
		txtXP.text = player.xp.ToString();
		// A changed XP text counts as a level-up, except on the first call.
		if (!firstLoad)
		{
			if (txtXPOld != txtXP.text)
			{
				GameManager.Instance.ShowLvlUpScreen();
			}
		}
		else firstLoad = false;
		
	}
	/// <summary>
	/// Scales the parent of the gold text along GoldShakeCurve over about 1/7 s (t advances 7 per
	/// second), then resets the scale to 1.
	/// </summary>
	IEnumerator TxtGoldShake()
	{
		_txtGoldIsShaked = true;
		float speed = 7;
		txtGold.transform.parent.localScale = Vector3.one;
		float t = 0;
		while (t <= 1)
		{
			txtGold.transform.parent.localScale = Vector3.one * GoldShakeCurve.Evaluate(t);
			yield return null;
			t += Time.deltaTime * speed;
		}
		txtGold.transform.parent.localScale = Vector3.one;
		_txtGoldIsShaked = false;
	}
	/// <summary>
	/// The same pulse on the parent of the HP bar, reusing GoldShakeCurve.
	/// </summary>
	IEnumerator TxtHPShake()
	{
		_txtHPIsShaked = true;
		float speed = 7;
		barHP.transform.parent.localScale = Vector3.one;
		float t = 0;
		while (t <= 1)
		{
			barHP.transform.parent.localScale = Vector3.one * GoldShakeCurve.Evaluate(t);
			yield return null;
			t += Time.deltaTime * speed;
		}
		barHP.transform.parent.localScale = Vector3.one;
		_txtHPIsShaked = false;
	}

	public void UpdateBarHP()
	{
		// Any change in hp pulses the bar.
		if(barHP.fillAmount!=player.hp) StartCoroutine(TxtHPShake());
		barHP.fillAmount = player.hp;
		// The heartbeat stops once hp is above half; Damage starts it below half.
		if (player.hp > 0.5f)
		{
			if (GameManager.Instance.sndHeartbeat.isPlaying)
			{
				GameManager.Instance.sndHeartbeat.Stop();
			}
		}
	}
	private void UpdateBarEnergy()
	{
		barEnergy.fillAmount = player.energy;
	}
	private void UpdateBarFood()
	{
		barFood.fillAmount = player.food;
	}

	/// <summary>
	/// Order: statistics, water state, input (which can attack or place), stat drain, then ghost
	/// placement.
	/// </summary>
	void Update()
	{
		StatsUpdate();

		CheckUnderWaterState();

		PlayerControl();
		ChangePlayerStats();

		UpdateBuild();
	}

	void StatsUpdate()
	{
		// Survived time grows by the weather's daySpeed per second.
		player.statTimerH += weatherController.daySpeed * Time.deltaTime;

		stats_positionOld = stats_positionNew;
		stats_positionNew = transform.position;
		Vector3 deltaPos = stats_positionNew - stats_positionOld;
		// Vertical motion such as jumps or falls is not counted as walked distance.
		deltaPos.y = 0;
		player.statWalked += deltaPos.magnitude;
	}

	void ChangePlayerStats()
	{
		// if not moved
		if (rfpController.Velocity.sqrMagnitude < 0.1f)
		{
			if (player.energy < 1f)
			{
				player.energy += Time.deltaTime * recoverySpeed;
			}
		}
		else
		{
			//moved
			player.energy -= Time.deltaTime * 0.005f;
			if (player.energy < 0f) player.energy = 0f;
		}
		_hungerTimer += Time.deltaTime;
		// Every 2 s, food drops by hungerSpeed, or when it is empty the player takes hungerSpeed/2
		// damage.
		if (_hungerTimer > 2f)
		{
			_hungerTimer = 0;
			if (player.food > 0f)
			{
				player.food -= hungerSpeed;
			}
			else
			{
				//damage
				player.food = 0;
				Damage(hungerSpeed/2);
			}
			UpdateBarFood();
		}
	}

	private void PlayerControl()
	{
		// Number keys 1 to 7 select weapons directly.
		if (Input.GetKeyDown(KeyCode.Alpha1)) SetWeapon(Weapon.ARM);
		if (Input.GetKeyDown(KeyCode.Alpha2)) SetWeapon(Weapon.AXE);
		if (Input.GetKeyDown(KeyCode.Alpha3)) SetWeapon(Weapon.BOW);
		if (Input.GetKeyDown(KeyCode.Alpha4)) SetWeapon(Weapon.KNIFE);
		if (Input.GetKeyDown(KeyCode.Alpha5)) SetWeapon(Weapon.PICK);
		if (Input.GetKeyDown(KeyCode.Alpha6)) SetWeapon(Weapon.SWORD);
		if (Input.GetKeyDown(KeyCode.Alpha7)) SetWeapon(Weapon.FISHPOLE);

		if (CrossPlatformInputManager.GetButtonUp("Fire1"))
		{
			if (playerAction != null) playerAction();
		}
		if (CrossPlatformInputManager.GetButtonDown("Jump"))
		{
			GameManager.Instance.sndJump.Play();
			player.energy -= 0.01f;
			if (player.energy < 0f) player.energy = 0f;
			// The energy left after the jump cost is sent as the jump force to whatever handles
			// SetJumpForce.
			this.gameObject.SendMessage("SetJumpForce", player.energy);
		}
		if (CrossPlatformInputManager.GetButtonDown("Shift") && canRun)
		{
			StartCoroutine("Run");
			// Sprinting spends half of the current energy and passes that half as the run force:
			// energy 0.8 gives force 0.4 and leaves 0.4.
			float runForce = player.energy / 2f;
			player.energy -= player.energy / 2f;
			if (player.energy < 0f) player.energy = 0f;
			this.gameObject.SendMessage("SetRun", runForce);
		}
		UpdateGUI();
	}

	/// <summary>
	/// Greys the run button and drains its fill from 1 to 0 over 3 s; sprinting stays blocked until
	/// then.
	/// </summary>
	IEnumerator Run()
	{
		btnRun.transform.parent.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
		btnRun.enabled = true;
		canRun = false;
		float t = 1;
		while (t > 0f)
		{
			btnRun.fillAmount = t;
			yield return null;
			t -= Time.deltaTime / 3;
		}
		canRun = true;
		btnRun.enabled = false;
		btnRun.transform.parent.GetComponent<Image>().color = new Color(1, 1, 1, 1);
	}

	private void UpdateGUI()
	{
		updateGUITimer += Time.deltaTime;
		// Item info refreshes about every 0.9 s; GetResource sets the timer to 1 to force a
		// refresh on the next frame.
		if (updateGUITimer > 0.9f)
		{
			updateGUITimer = 0;
			CheckItemInfo();
		}
		// The bars refresh on every 20th frame.
		if (Time.frameCount % 20 == 0)
		{
			UpdateBarHP();
			UpdateBarEnergy();
			UpdateBarFood();
		}
	}

	private void CheckItemInfo()
	{
		//info about getting item
		Res res = ResourceManager.Instance.GetResFromRay(actionDistance);
		if (res != null)
		{
			// Progress is remaining uses over maximum uses, e.g. 3 of 5 gives 0.6.
			GameManager.Instance.SetObjectInfoGUI(ResourceManager.Instance.GetResourceName(res.resType), (float)res.useCountToDestroy / res.useCountMax);
		}
		else
		GameManager.Instance.HideObjectInfoGUI();
	}

	public void GetResource()
	{
		if (currentWeapon == Weapon.FISHPOLE)
		{
			if (!inWater)
			{
				MsgManager.Instance.AddMsg("no water...");
				return;
			}
			// Integer Random.Range excludes its maximum, so the catch is 0 or 1 fish, each about
			// half the time.
			int amount = Random.Range(0, 2);
			if (amount > 0)
			{
				GameManager.Instance.sndFX.Play();
				InventoryController.Instance.AddItem(new Item(ResType.FISH_09, amount));
			}
			else
			{
				MsgManager.Instance.AddMsg("bad luck");
			}
			return;
		}
		// Other tools gather whatever the ray hits within reach, using weaponForce.
		InventoryController.Instance.AddItem(ResourceManager.Instance.GetItemFromRay(this.actionDistance, weaponForce));
		updateGUITimer = 1f; // to force update screen
	}

	private void WeaponAction()
	{
		WeaponObject w = GetCurrentWeaponObject();
		if (w != null)
		{
			if (w.canFire)
			{
				Fire();
			}
		}
	}

	/// <summary>
	/// Animation event of the Hit clip: a weapon with a projectile shoots it, any other strikes the
	/// animal in front and gathers.
	/// </summary>
	public void HitEvent()
	{
		if (!GetCurrentWeaponObject().SpawnProjectile())
		{
			WeaponDamageRayHit();
			GetResource();
		}
	}

	public void WeaponDamageRayHit()
	{
		// A sphere of radius 0.5 placed actionDistance ahead of the camera; only the first
		// overlapping animal collider takes damage.
		hitResult = Physics.OverlapSphere(playerCamera.transform.forward * actionDistance + playerCamera.transform.position, 0.5f, animalLayer);
		if (hitResult!=null && hitResult.Length > 0)
		{
			Bot bot = hitResult[0].GetComponent<Bot>();
			if (bot != null)
			{
				bot.Damage(weaponForce);
			}
		}
	}

	void OnDrawGizmos()
	{
		WeaponObject w = GetCurrentWeaponObject();
		if (w != null)
		{
			Gizmos.color = Color.red;
			// Draws the same strike sphere in the editor.
			Gizmos.DrawWireSphere(playerCamera.transform.forward * actionDistance + playerCamera.transform.position, 0.5f);
		}
	}
	private bool inWater = false;

	void CheckUnderWaterState()
	{
		// Feet below y 0.03 count as wading and a camera below -0.47 as submerged; each change of
		// state is sent once, not every frame.
		if (this.transform.position.y < 0.03f)
		{
			if (!inWater)
			{
				inWater = true;
				this.gameObject.SendMessage("ChangeStepSound", inWater);
			}
		}
		else
		{
			if (inWater)
			{
				inWater = false;
				this.gameObject.SendMessage("ChangeStepSound", inWater);
			}
		}
		//under
		if (playerCamera.transform.position.y < -0.47f)
		{
			if (!player.isUnderWater)
			{
				player.isUnderWater = true;
				SetUnderWaterEnv(player.isUnderWater);
			}
		}
		else
		{
			if (player.isUnderWater)
			{
				player.isUnderWater = false;
				SetUnderWaterEnv(player.isUnderWater);
			}
		}
	}
	/// <summary>
	/// Swaps the water planes, skybox, camera clear mode and fog between the underwater and
	/// above-water look.
	/// </summary>
	public void SetUnderWaterEnv(bool isUnderWater)
	{
		if (isUnderWater)
		{
			GameManager.Instance.waterPlaneReflective.SetActive(false);
			GameManager.Instance.waterPlaneUnderWater.SetActive(true);
			RenderSettings.skybox = null;
			playerCamera.clearFlags = CameraClearFlags.SolidColor;
			playerCamera.backgroundColor = GameManager.Instance.underWaterBackColor;
			RenderSettings.fogColor = GameManager.Instance.underWaterFogColor;
			RenderSettings.fogStartDistance = -50f;
			RenderSettings.fogEndDistance = 75f;
			Debug.LogWarning("under water");
		}
		else
		{
			GameManager.Instance.waterPlaneReflective.SetActive(true);
			GameManager.Instance.waterPlaneUnderWater.SetActive(false);
			playerCamera.clearFlags = CameraClearFlags.Skybox;
			RenderSettings.skybox = GameManager.Instance.skybox;
			RenderSettings.fogColor = GameManager.Instance.envFogColor;
			RenderSettings.fogStartDistance = 50f;
			RenderSettings.fogEndDistance = 250f;
			Debug.LogWarning("above water");
		}
	}

	public void AddGold(int addedGold)
	{
		player.gold += addedGold;
		MsgManager.Instance.AddMsg("+"+addedGold.ToString() + " GOLD");
		// Goes through UpdateTxtGold, which can also raise XP and show the level-up screen.
		GameManager.Instance.playerController.UpdateTxtGold();
		GameManager.Instance.sndGetCoins.Play();
	}

	public void Damage(float damage)
	{
		StartCoroutine(BlinkHitScreen());
		// hp is a 0–1 fraction; below 0.5 the heartbeat plays, and at 0 or less hp is clamped to 0
		// and PlayerDie runs.
		player.hp -= damage;
		if (player.hp < 0.5f)
		{
			if (!GameManager.Instance.sndHeartbeat.isPlaying)
			{
				GameManager.Instance.sndHeartbeat.Play();
			}
		}
		else
		{
			if (GameManager.Instance.sndHeartbeat.isPlaying)
			{
				GameManager.Instance.sndHeartbeat.Stop();
			}
		}
		if (player.hp <= 0f)
		{
			player.hp = 0f;
			GameManager.Instance.sndHeartbeat.Stop();
			GameManager.Instance.PlayerDie();
		}
		UpdateBarHP();
		GameManager.Instance.sndHit.Play();
	}
}
