/*
 * Keeps animal bots around the player. On one timer it tries to spawn a bot on Ground near the
 * player while botNum is below MAX_BOT, and on another it destroys bots outside a squared
 * distance. The bots list tracks spawned objects, with botNum as their count; each removal path
 * decrements it, and Bot.Death calls DeleteFromList.
 */
using System.Collections.Generic;
using UnityEngine;

public class BotController : MonoBehaviour
{
	[System.Serializable]
	public class BotPrefab
	{
		public BotType botType;
		public GameObject botGameObject;
	}

	public int botNum;
	public float timer;
	public float timerDistance;
	public float MAX_RADIUS = 150;
	public float MIN_RADIUS = 50;
	public float DELETE_RADIUS_SQR = 200f;
	public int MAX_BOT = 30;
	public float createBotTimeDelay = 5;
	public float distanceCheckTimeDelay = 5;
	public Transform playerTransform;
	public BotPrefab[] botPrefabs;
	public List<GameObject> bots;

	void Update()
	{
		timer+=Time.deltaTime;
		timerDistance+=Time.deltaTime;
		if(timer > createBotTimeDelay && botNum < MAX_BOT)
		{
			// A negative restart makes the next spawn wait between one and one and a half delays,
			// e.g. 5 to 7.5 s with the default 5.
			timer = Random.Range(-createBotTimeDelay*0.5f,0);
			CreateBotInRadius();
		}
		if(timerDistance>distanceCheckTimeDelay)
		{
			timerDistance=0;
			DeleteFarBots();
		}
	}

	private void CreateBotInRadius()
	{
		int num = 5;
		while(num>0)
		{
			num--;
			// Zeroing y leaves a horizontal vector of length at most one, so the offset can fall
			// below MIN_RADIUS.
			Vector3 randomPoint = UnityEngine.Random.onUnitSphere;
			randomPoint.y = 0;
			float raycastRadius = UnityEngine.Random.Range(MIN_RADIUS, MAX_RADIUS);
			Vector3 botPosition = randomPoint * raycastRadius;
			Vector3 start = GameManager.Instance.playerController.transform.position + Vector3.up * 10 + botPosition;
			RaycastHit hit;
			if(Physics.Raycast(start,Vector3.down,out hit,500) && hit.collider.tag=="Ground")
			{
				// A Ground hit ends the attempts after this pass; an r of 0.8 or more, or a point
				// below -0.5 in height, spawns nothing.
				num=0;
				Vector3 position = hit.point + Vector3.up * 0.1f;
				Quaternion rotation = Quaternion.Euler(0,Random.Range(0f,360f),0);
				float r = UnityEngine.Random.Range(0f, 1f);
				if(r<0.1f)
				{
					if(position.y>-0.5f)
						PutBot(BotType.BOAR,position,rotation);
				}
				else if(r<0.2f)
				{
					if(position.y>-0.5f)
						PutBot(BotType.CAT,position,rotation);
				}
				else if(r<0.4f)
				{
					if(position.y>-0.5f)
						PutBot(BotType.SHEEP,position,rotation);
				}
				else if(r<0.6f)
				{
					if(position.y>-0.5f)
						PutBot(BotType.GOAT,position,rotation);
				}
				else if(r<0.8f)
				{
					if(position.y>-0.5f)
						PutBot(BotType.LION,position,rotation);
				}
			}
			float r2 = UnityEngine.Random.Range(0f, 1f);
			if(r2 < 0.5f)
			{
				// The fish roll is separate: it uses a point within 10 units of the world origin
				// at height 0 and places the fish there rather than at the hit, so one call can
				// add two bots.
				Vector3 position = UnityEngine.Random.onUnitSphere * 10f;
   				position.y=0;
   				if(Physics.Raycast(position,Vector3.down,out hit,500) && hit.collider.tag=="Ground")
				{
					num=0;
					PutBot(BotType.FISH,position,Quaternion.identity);
				}
			}
		}
	}

	private void PutBot(BotType botType,Vector3 position,Quaternion rotation)
	{
		foreach(BotPrefab botPrefab in botPrefabs)
		{
			if(botPrefab.botType==botType)
			{
				GameObject bot = Instantiate(botPrefab.botGameObject,position,rotation);
				botNum++;
				bots.Add(bot);
				break;
			}
		}
	}

	private void DeleteFarBots()
	{
		List<int> ids = new List<int>();
		for(int i = 0;i<bots.Count;i++)
		{
			// With the default 200, this removes bots farther than about 14.1 units from the
			// player.
			if((bots[i].transform.position-playerTransform.position).sqrMagnitude>DELETE_RADIUS_SQR)
			{
				ids.Add(i);
			}
		}
		int num = 0;
		foreach(int id in ids)
		{
			// ids ascend and each RemoveAt shifts later entries down by one, hence id-num; ids 2
			// and 5 remove indices 2 and then 4.
			DeleteBot(bots[id-num]);
			bots.RemoveAt(id-num);
			num++;
			botNum--;
		}
	}

	public void DeleteBot(GameObject bot)
    {
        bot.SendMessage("DeleteBot");
    }

	public void DeleteFromList(GameObject bot)
	{
		Debug.LogWarning(bot);
		int id = -1;
        for(int i = 0;i<bots.Count;i++)
        {
            if(bot == bots[i])
			{
                id = i;
				Debug.LogWarning("bot id = " + id.ToString());
			}
        }
		DeleteBot(bot);
		// A bot the far check already removed is not counted again.
		if(id != -1)
		{
			bots.RemoveAt(id);
			botNum--;
		}
	}
}
