/*
 * Marks a world object the player can gather from, with its remaining uses and yield. Delete
 * schedules ReplaceToPrefab, which either swaps the object for its prefab, carrying over the mesh,
 * or hides it and restores it with full uses after 300 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Res : MonoBehaviour
{
	public bool canUsing = false;
	public int useCountMax;
	public int useCountToDestroy;

	public int amountMin;
	public int amountMax;
	public ResType resType;
	
	//if we create object , not only mining it s not Only mining
	public GameObject prefab;
	MeshRenderer mRenderer;
	BoxCollider bCollider;

	public bool enabled = true;
	private bool replaceMesh = true;

	public int Amount
	{
		get
		{
			// Integer Random.Range excludes its maximum, so the +1 makes amountMax reachable.
			return UnityEngine.Random.Range(amountMin, amountMax + 1);
		}
	}

	void Awake()
	{
		useCountToDestroy = useCountMax;
		mRenderer = GetComponent<MeshRenderer>();
		if (mRenderer == null)
		{
			mRenderer = GetComponentInChildren<MeshRenderer>();
		}
		bCollider = GetComponent<BoxCollider>();
	}

	public void Delete()
	{
		// The replacement happens 0.1 s later.
		Invoke("ReplaceToPrefab", 0.1f);
	}

	void ReplaceToPrefab()
	{
		//user hit
		GameManager.Instance.sndFX.Play();
		if (prefab != null)
		{
			if (resType == ResType.TIMBER_30)
			{
				// Cutting timber counts a tree and pays 25 gold.
				GameManager.Instance.playerController.player.statTreesCut++;
				GameManager.Instance.playerController.AddGold(25);
			}

			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = false;
			GameObject go = Instantiate(prefab, transform.position, transform.rotation);
			go.GetComponent<MeshFilter>().mesh = GetComponent<MeshFilter>().mesh;
			Destroy(gameObject);
		}
		else
		{
			if (resType == ResType.STONE_26 || resType == ResType.COAL_06 || resType == ResType.FLINT_11)
			{
				GameManager.Instance.playerController.player.statOreMined++;
			}
			//no more this t resource {replace to the same}
			StartCoroutine(StartSpawnMine(300));
		}
		return;
	}

	IEnumerator StartSpawnMine(float time)
	{
		mRenderer.enabled = false;
		bCollider.enabled = false;

		yield return new WaitForSeconds(time);

		mRenderer.enabled = true;
		bCollider.enabled = true;

		enabled = true;
		useCountToDestroy = useCountMax;
	}
}
