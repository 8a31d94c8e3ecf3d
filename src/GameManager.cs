using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's central object: the other scripts reach the player, the animal spawner, the HUD
/// screens, the sounds and the water and sky settings through Instance.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager Instance { get { return _instance; } }
	private static GameManager _instance;

	public PlayerController playerController;
	public BotController botController;

	public Image btnAction;
	public Sprite btnArm;
	public Sprite btnCraft;
	public GameObject panelSlots;
	public Image craftProgress;

	public GameObject lvlUpScreen;
	public GameObject dieScreen;
	public GameObject sleepScreen;
	public GameObject objectInfoPanel;
	public Text txtObjectName;
	public Image barObjectLeft;

	public AudioSource sndCraft;
	public AudioSource sndCutTree;
	public AudioSource sndFX;
	public AudioSource sndGetCoins;
	public AudioSource sndHeartbeat;
	public AudioSource sndHit;
	public AudioSource sndJump;
	public AudioSource sndMine;
	public AudioSource sndPunch;

	public GameObject waterPlaneReflective;
	public GameObject waterPlaneUnderWater;
	public Material skybox;
	public Color envFogColor;
	public Color underWaterBackColor;
	public Color underWaterFogColor;

	void Awake()
	{
		_instance = this;
	}

	public void ShowLvlUpScreen()
	{
		lvlUpScreen.SetActive(true);
	}

	/// <summary>
	/// left is the fraction of hits the looked-at resource still takes, shown as the bar's fill.
	/// </summary>
	public void SetObjectInfoGUI(string name, float left)
	{
		objectInfoPanel.SetActive(true);
		txtObjectName.text = name;
		barObjectLeft.fillAmount = left;
	}

	public void HideObjectInfoGUI()
	{
		objectInfoPanel.SetActive(false);
	}

	public void PlayerDie()
	{
		dieScreen.SetActive(true);
	}

	public void Sleep()
	{
		sleepScreen.SetActive(true);
	}

	public void ShowCraftProgress(bool isShow)
	{
		craftProgress.gameObject.SetActive(isShow);
	}
}
