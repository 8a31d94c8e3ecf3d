/*
 * Drives a day-night cycle. Update advances a game clock, and every 20th frame SetSun turns the
 * cycle fraction into sun rotation, ambient intensity and fog. When the fraction crosses into or
 * out of night, SetSun swaps the SetDay and SetNight coroutines, which crossfade two sets of
 * ambient sound sources. SkipTime jumps the clock by half a cycle. Outside the menu scene, SetSun
 * reads the player's underwater flag from GameManager.
 */
using UnityEngine;
using System.Collections;

public class WeatherController : MonoBehaviour {



	/// <summary>
	/// Clock in cycle units, 24 per cycle, so at the default daySpeed of 0.5 a full cycle lasts 48
	/// seconds.
	/// </summary>
	private float timeGame = 0f;
	/// <summary>
	/// Fraction of the cycle from 0 to 1; values above 0.5 are night.
	/// </summary>
	public float timeDay = 0f;

	public float daySpeed = 0.5f;
	public bool isDay = true;

	public Light sun;
	public float ambientIntensity = 0f;


	public bool isMenuScene = false;

	public AudioSource[] sndDay;
	public AudioSource[] sndNight;

	private float maxSnd = 0.75f;





	// Use this for initialization
	void Start () 
	{
		// Runs before the choice below because it may flip isDay to match the clock.
		SetSun ();

		if (isDay) 
		{
			StartCoroutine ("SetDay");
		}
		else
			StartCoroutine ("SetNight");
	}
	
	// Update is called once per frame
	void Update () 
	{
		timeGame += Time.deltaTime * daySpeed;
		timeDay = (timeGame % 24f) / 24f;



		// Lighting changes in steps every 20 frames rather than on each frame.
		if (Time.frameCount % 20 == 0) 
		{
			SetSun ();
		}



	}



	public void SkipTime()
	{
		// Twelve units is half a cycle; the day/night switch happens on the next SetSun.
		timeGame += 12f;
		Debug.LogWarning ("TIME SKIPPED");
		GameManager.Instance.Sleep ();
	}



	private void SetSun()
	{
		// The second half of the cycle is night, with fixed ambient 0.3. Fog start becomes (0.3 -
		// 0.5) * 50 = -10. Underwater, fog is left as it is.
		if (timeDay > 0.5f) 
		{
			ambientIntensity = 0.3f;
			if (isMenuScene || GameManager.Instance.playerController.player.isUnderWater == false)
			{
				RenderSettings.fogStartDistance = (ambientIntensity - 0.5f) * 50f;
				RenderSettings.fogEndDistance = 100f;
			}

		
		
			if (isDay) 
			{
				StopCoroutine ("SetDay");
				StartCoroutine ("SetNight");
				isDay = false;
				sun.shadows = LightShadows.None;
			}
		} 
		else 
		{
			
			if (!isDay) 
			{
				StopCoroutine ("SetNight");
				StartCoroutine ("SetDay");
				isDay = true;
				sun.shadows = LightShadows.Hard;
			}
		

			// Peaks at a quarter cycle: t = 0.25 gives 0.3 + 0.25 * 1.33 = 0.6325, with fog from
			// about 6.6 to 123. At t = 0 or 0.5 it is 0.3, with fog from -10 to 65.
			ambientIntensity =  0.3f + (0.25f - Mathf.Abs (timeDay - 0.25f)) * 1.33f;


			if (isMenuScene) {
			
				RenderSettings.fogStartDistance = (ambientIntensity - 0.5f) * 50f;
				RenderSettings.fogEndDistance = 100f + (ambientIntensity - 0.5f) * 175f;
			} else if (GameManager.Instance.playerController.player.isUnderWater == false) {
			
				RenderSettings.fogStartDistance = (ambientIntensity - 0.5f) * 50f;
				RenderSettings.fogEndDistance = 100f + (ambientIntensity - 0.5f) * 175f;

			}
		}

	



		RenderSettings.ambientIntensity = ambientIntensity;

		// The X angle follows the cycle, reaching 90 degrees at a quarter.
		sun.transform.localRotation = Quaternion.Euler(timeDay*360f,33 , 45);
	}



	IEnumerator SetDay()
	{
		foreach (AudioSource snd in sndDay)
			snd.enabled = true;
		
		//Setting Day
		for (float i = 0f; i < 1f; i += Time.deltaTime/4f) 
		{
			// i grows by deltaTime / 4, so the fade lasts about four seconds, with volumes set
			// only every fourth frame.
			if (Time.frameCount % 4 == 0) 
			{
				foreach (AudioSource snd in sndDay) {
					snd.volume = i * maxSnd;
				}

				foreach (AudioSource snd in sndNight) {
					snd.volume = maxSnd - i * maxSnd;
				}

			}

			yield return null;
		}

	
		foreach (AudioSource snd in sndDay) {
			snd.volume = maxSnd;
		}


		// Night sources end silent and disabled.
		foreach (AudioSource snd in sndNight) {
			snd.volume = 0f;
			snd.enabled = false;
		}

	}



	IEnumerator SetNight()
	{
		foreach (AudioSource snd in sndNight)
			snd.enabled = true;

		//Setting Night
		for (float i = 0f; i < 1f; i += Time.deltaTime/4f) 
		{
			if (Time.frameCount % 4 == 0) 
			{
				foreach (AudioSource snd in sndNight) {
					snd.volume = i * maxSnd;
				}

				foreach (AudioSource snd in sndDay) {
					snd.volume = maxSnd - i * maxSnd;
				}
				
			}

			yield return null;
		}
		foreach (AudioSource snd in sndNight) {
			snd.volume = maxSnd;
		}


		foreach (AudioSource snd in sndDay) {
			snd.volume = 0f;
			snd.enabled = false;
		}

	}

}
