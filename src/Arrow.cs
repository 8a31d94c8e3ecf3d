/*
 * A projectile that aims at the point the main camera's centre ray hits within 50 units, then
 * flies along its negative forward axis while pitching down. It sticks in the first collider its
 * short probe finds, damages objects tagged Animal and destroys itself 7 seconds after stopping.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {

	public float speed;

	public int damage = 7;
	public float gravity;

	void Start () 
	{
		transform.rotation=Quaternion.LookRotation(-transform.forward);

		Vector3 targetPoint=Camera.main.transform.position + Camera.main.transform.forward;
		RaycastHit hit;
		if(Physics.Raycast(Camera.main.transform.position + Camera.main.transform.forward,Camera.main.transform.forward,out hit,50))
		{
	    	if(hit.collider!=null)
	    	{
	    		targetPoint=hit.point;
	    		// LookRotation of position minus target makes -forward, the travel direction,
	    		// point at the hit point.
	    		transform.rotation=Quaternion.LookRotation(-targetPoint+transform.position);
	    	}
	    }

	    transform.Rotate(2f,0,0);
	}

	void Update () 
	{
		transform.position+=-transform.forward*speed*Time.deltaTime*1.75f;
		transform.Rotate(-Time.deltaTime*gravity*speed/3f,0,0);

		RaycastHit hit;
		// The probe runs 1 unit along the travel direction, starting 1.5 units behind the pivot;
		// the speed guard ends probing once the arrow is stuck.
		if(speed!=0 && Physics.Raycast(transform.position+transform.forward*1.5f,-transform.forward,out hit,1))
		{
	    	if(hit.collider.attachedRigidbody!=null)
	    	{
	    		if(hit.collider.tag=="Animal")
	    			hit.collider.gameObject.SendMessage("Damage",damage);
	    		Stop(hit.collider.gameObject);
	    	}
			else
	    		Stop(null);
	    }
	}

	void Stop(GameObject parent)
	{
	    // Zeroing speed halts movement and probing, so a later call cannot schedule a second
	    // destroy.
	    if(speed!=0)
	    {
    		speed=0;
    		Invoke("DestroyObject",7);
	    	if(parent!=null)
	    	{
	    		transform.parent=parent.transform;
				GetComponent<TrailRenderer>().enabled=false;
			}
		}
	}

	void DestroyObject()
	{
		Destroy(gameObject);
	}



}
