// Stand-in for Unity's Standard Assets: the cross-platform input manager and the rigidbody first-person
// controller, reduced to what the player's scripts call.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public static bool GetButtonDown(string name) { return Input.GetButtonDown(name); }
		public static bool GetButtonUp(string name) { return Input.GetButtonUp(name); }
	}
}

namespace UnityStandardAssets.Characters.FirstPerson
{
	/// <summary>
	/// Walks the body from the Horizontal and Vertical axes in its facing, keeps the feet on the
	/// Ground-tagged collider below, and takes the player's SetJumpForce, SetRun and ChangeStepSound
	/// messages (kept and logged).
	/// </summary>
	public class RigidbodyFirstPersonController : MonoBehaviour
	{
		public float speed = 4f;
		public float jumpForce;
		public float runForce;
		public bool stepSoundInWater;
		Vector3 velocity;

		public Vector3 Velocity { get { return velocity; } }

		void Update()
		{
			velocity = transform.rotation * new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical")) * speed;
			transform.position += velocity * Time.deltaTime;
			// The body's own box is left out of the ground ray.
			Collider own = GetComponent<Collider>();
			own.enabled = false;
			RaycastHit hit;
			if (Physics.Raycast(transform.position + Vector3.up * 5f, Vector3.down, out hit, 50f) && hit.collider.tag == "Ground")
				transform.position = hit.point;
			own.enabled = true;
		}

		void SetJumpForce(float force)
		{
			jumpForce = force;
			Debug.Log("jump force " + force);
		}

		void SetRun(float force)
		{
			runForce = force;
			Debug.Log("run force " + force);
		}

		void ChangeStepSound(bool inWater)
		{
			stepSoundInWater = inWater;
			Debug.Log(inWater ? "step sound: water" : "step sound: ground");
		}
	}
}
