using UnityEngine;

public class CameraMapController : MonoBehaviour {

	public Transform target;

	// Update is called once per frame
	void Update () 
	{
		// Follows the target from 50 units straight above. Rotation is left as set in the scene.
		transform.position = target.position + 50f*Vector3.up;
	}
}
