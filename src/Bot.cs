/*
 * A wandering animal driven by a timer: every delay seconds, with chance mobility, it picks a new
 * state. Aggressive bots chase and attack a nearby player, while other bots roam, graze or flee
 * when hurt. Move then turns it toward targetRotation each frame and steps it along its forward
 * axis. Damage arrives as a message, and at zero health the bot pays the player, unregisters from
 * the bot controller, which destroys it, and gives its items to the inventory.
 */
using UnityEngine;

public class Bot : MonoBehaviour {

	AudioSource snd;
	public AudioClip sndIdle;
	public AudioClip sndHit;
	public AudioClip sndDie;
	public AudioClip sndAttack;

	public Animator anim;
	public Item[] items;

	public bool isActive = true;
	public bool isAgressive;
	public bool isPanicState;

	public int health = 5;
	public float mobility = 0.5f;
	public float delay = 3f;
	public float attackRadius = 2f;
	public float findRadius = 10f;
	public float speed =  2f;
	public float rotationSpeed = 1f;
	public Vector3 direction =  Vector3.zero;
	float currentSpeed;
	float timer = 0f;

	public Transform target;
	public Quaternion targetRotation;
	/// <summary>
	/// Scales both the step and a 180° yaw offset: with -1 the bot faces away from its goal, yet
	/// the negated step carries it toward the goal; with 0 it turns but never moves.
	/// </summary>
	public float reverseDir;

	Rigidbody m_rigidbody;
	BotState _botState;

	public float damageMax;
	public float damageDist;
	public Transform rayPoint;

    public BotState botState
	{
		get{ return _botState;}
		// Animator triggers carry the BotState names, so the old trigger is reset before the new
		// one fires; Random.Range(0,30) returns 0 to 29, giving a 1-in-30 idle sound on each
		// change that is not an attack.
		set{
			var oldState = _botState;
			_botState = value;
			if(anim!=null)
			{
				if(_botState!=BotState.ATACK && Random.Range(0,30)==1)
					PlayIdleSnd();
				anim.ResetTrigger(oldState.ToString());
				anim.SetTrigger (_botState.ToString());
			}
		}
	}

	// Use this for initialization
	void Awake () 
	{
		m_rigidbody=GetComponent<Rigidbody> ();
		targetRotation = Quaternion.LookRotation (transform.forward);
		snd=GetComponent<AudioSource>();
	}

	void PlayIdleSnd()
	{
		if(snd!=null)
		{
			if(snd.clip!=sndIdle)
				snd.clip=sndIdle;
			snd.Play();
		}
	}

	void PlayHitSnd()
	{
		if(snd!=null)
		{
			if(snd.clip!=sndHit)
				snd.clip=sndHit;
			snd.Play();
		}
	}

	void PlayDieSnd()
	{
		if(snd!=null)
		{
			if(snd.clip!=sndDie)
				snd.clip=sndDie;
			snd.Play();
		}
	}

	void PlayAttackSnd()
	{
		if(snd!=null)
		{
			if(snd.clip!=sndAttack)
				snd.clip=sndAttack;
			snd.Play();
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if (isActive) 
		{
			timer += Time.deltaTime;
			if (CanChangeState ()) 
				ChangeState ();
			Move ();
		}
	}
	bool CanChangeState()
	{
		return timer > delay;
	}

	void ChangeState()
	{
		timer=0;
		// The timer resets even when this roll fails, so with mobility 0.5 a change happens in
		// about half of the delay periods.
		if (Random.Range (0f, 1f) < mobility) 
		{
			if (isAgressive)
				AgresiveBehaviour ();
			else
				SimpleBehaviour ();
		}
	}

	public void Attack()
	{
		RaycastHit hit;
		// Only a collider with a rigidbody, tagged Player and within damageDist of rayPoint is
		// hit; the damage is a float between half of damageMax and all of it.
		if(Physics.Raycast(rayPoint.position,rayPoint.forward,out hit,damageDist) && hit.collider.attachedRigidbody!=null && hit.collider.tag=="Player")
		{
			GameManager.Instance.playerController.Damage(Random.Range(damageMax/2f,damageMax));
		}
	}

	void AgresiveBehaviour()
	{
		if (PlayerIsNear (findRadius)) 
		{
			if(CanAttackPlayer ()) 
			{
				target = GameManager.Instance.playerController.transform;
				botState = BotState.ATACK;
				currentSpeed = 0;
				PlayAttackSnd();
				Attack();
			} 
			else
			{
				target = GameManager.Instance.playerController.transform;
				botState = BotState.RUN;
				currentSpeed = speed;
			}
			// Both branches face the player, and the next line keeps only the yaw so the bot never
			// tilts.
			targetRotation = Quaternion.LookRotation(target.position-transform.position);
			targetRotation = Quaternion.Euler(0,targetRotation.eulerAngles.y+180f*reverseDir,0);
		} 
		else
		{
			if (Random.Range (0f, 1f) < 0.5f) 
			{
				direction = Random.onUnitSphere;
				direction.y = 0;
				currentSpeed = speed;
				botState = BotState.RUN;
				targetRotation = Quaternion.LookRotation (direction);
				targetRotation = Quaternion.Euler(0,targetRotation.eulerAngles.y+180f*reverseDir,0);
			}
			else
			{
				currentSpeed = 0;
				botState = BotState.EAT;
			}
		}
	}

	void SimpleBehaviour()
	{
		if (isPanicState) 
		{
			// A panicking bot either sprints at 1.5× speed in a new direction or keeps its current
			// course; it never stops to eat.
			if (Random.Range (0f, 1f) < 0.5f)
			{
				direction = Random.onUnitSphere;
				direction.y = 0;
				currentSpeed = speed*1.5f;
				botState = BotState.RUN;
				targetRotation = Quaternion.LookRotation (direction);
				targetRotation = Quaternion.Euler(0,targetRotation.eulerAngles.y+180f*reverseDir,0);
			}
		}
		else
		if (Random.Range (0f, 1f) < 0.5f) 
		{
			direction = Random.onUnitSphere;
			direction.y = 0;
			currentSpeed = speed;
			botState = BotState.RUN;
			targetRotation = Quaternion.LookRotation (direction);
			targetRotation = Quaternion.Euler(0,targetRotation.eulerAngles.y+180f*reverseDir,0);
		} 
		else
		{
			currentSpeed = 0;
			botState = BotState.EAT;
		}
	}

	void Move()
	{
		// The transform is moved directly; the rigidbody only has to be present.
		if (m_rigidbody != null) 
		{
			transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * rotationSpeed);
			transform.position +=  transform.forward * currentSpeed*Time.deltaTime*reverseDir;
		}
	}

	bool PlayerIsNear(float radius)
	{
		return Vector3.Distance (transform.position, GameManager.Instance.playerController.transform.position) < radius;
	}

	bool CanAttackPlayer()
	{
		return Vector3.Distance (transform.position, GameManager.Instance.playerController.transform.position) < attackRadius;
	}

	void DeleteBot()
	{
 		Destroy (gameObject,0.1f);
	}

	public void Damage(int damage) 
	{
		Debug.Log ("damaged by " + damage.ToString ());
		if (isActive) 
		{
			// Non-aggressive bots panic and roll their behaviour again at once instead of waiting
			// for the timer.
			if(!isAgressive)
			{
				isPanicState = true;
				SimpleBehaviour();
			}
			health -= damage;
			if (health <= 0) 
			{
				health = 0;
				Death ();
			} 
			else 
			{
				PlayHitSnd();
			}
		}
	}
	
	void Death()
	{
		// Clearing isActive makes Update and later Damage calls do nothing. DeleteFromList sends
		// DeleteBot, which destroys the object after 0.1 s, so the remaining steps still run on a
		// live object.
		GameManager.Instance.playerController.player.statKilled++;
		GameManager.Instance.playerController.AddGold(100);
		PlayDieSnd();
		isActive = false;
		GameManager.Instance.botController.DeleteFromList(gameObject);
		GetComponent<Collider> ().enabled = false;
		m_rigidbody.isKinematic = true;
		AddItemsToUser();
	}

	void AddItemsToUser()
	{
		foreach(Item item in items)
		{
			InventoryController.Instance.AddItem(item);
		}
	}

}
