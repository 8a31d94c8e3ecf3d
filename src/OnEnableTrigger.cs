/*
 * While enabled, slows the game to a tenth of its speed and shows targetObject; disabling restores
 * both.
 */
using UnityEngine;

public class OnEnableTrigger : MonoBehaviour {

	public GameObject targetObject;

	void OnEnable()
    {
        Time.timeScale = 0.1f;
		targetObject.SetActive(true);
    }

	void OnDisable()
    {
        Time.timeScale = 1f;
		targetObject.SetActive(false);
    }
}
