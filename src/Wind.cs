/*
 * Fades a wind sound in or out at random: after each wait of timeDelay/2 to timeDelay, a
 * one-in-four roll toggles it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Wind : MonoBehaviour {

	public float timeDelay;
	private float time;
	AudioSource snd;
	float maxVolume = 0.5f;

	// Use this for initialization
	void Start () {
		snd=GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		time-=Time.deltaTime;
		if(time<0)
		{
			time=Random.Range(timeDelay/2f,timeDelay);
			if(Random.Range(0, 4)==1)
			{
				if(snd.enabled)
					StartCoroutine("SndOff");
				else
					StartCoroutine("SndOn");
			}
		}
	}

	IEnumerator SndOn()
	{
		snd.enabled=true;

		float i = 0f;
		while(i < 1f)
		{
			yield return null;
			if(Time.frameCount%5==0)
				snd.volume=i*maxVolume;
			// The ramp takes about 10 seconds and sets the volume only every fifth frame, and the
			// exact end value is written after the loop.
			i+=Time.deltaTime/10f;
		}
		snd.volume=maxVolume;
	}

	IEnumerator SndOff()
	{
		float i = 1f;
		while(i > 0f)
		{
			yield return null;
			if(Time.frameCount%5==0)
				snd.volume=i*maxVolume;
			i-=Time.deltaTime/10f;
		}
		snd.volume=0f;
		// The source is disabled only once the fade ends, so until then Update treats it as on.
		snd.enabled=false;
	}
}
