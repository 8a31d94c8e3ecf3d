using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is one scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the example's scene and plays it with the example's commands.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Scene.Build();
		Random.InitState(7);
		Run("wait 1");
	}

	protected static PlayerController Player { get { return GameManager.Instance.playerController; } }
	protected static PlayerProfile Profile { get { return Player.player; } }

	protected static void Run(params string[] commands)
	{
		foreach (string c in commands) Program.Run(c);
	}

	protected static T Get<T>(string name) where T : Component
	{
		return Host.Find(name).GetComponent<T>();
	}

	protected static T Child<T>(string parent, string child) where T : Component
	{
		return Host.Find(parent).transform.FindChild(child).GetComponent<T>();
	}

	protected static void Give(ResType resType, int amount)
	{
		InventoryController.Instance.AddItem(new Item(resType, amount));
	}

	protected static int Amount(ResType resType)
	{
		return InventoryController.Instance.playerItems.Where(i => i.resType == resType).Sum(i => i.amount);
	}

	/// <summary>
	/// Turns the player by 90 degrees a step (positive to the right).
	/// </summary>
	protected static void Turn(int quarters)
	{
		Run("axis Mouse X " + (quarters < 0 ? -1 : 1), "wait " + 6 * System.Math.Abs(quarters), "axis Mouse X 0");
	}

	/// <summary>
	/// An animal put into the spawner's list as BotController.PutBot does.
	/// </summary>
	protected static Bot Animal(BotType type, float x, float z)
	{
		BotController bots = GameManager.Instance.botController;
		GameObject bot = Object.Instantiate(bots.botPrefabs.First(p => p.botType == type).botGameObject, new Vector3(x, 1.1f, z), Quaternion.identity);
		bots.bots.Add(bot);
		bots.botNum++;
		return bot.GetComponent<Bot>();
	}
}
