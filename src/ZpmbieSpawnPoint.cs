/*
 * Spawns one randomly chosen prefab here at start, then every Delay seconds spawns obj[rand] at
 * spawn_point[spawnIndex] while fewer than 12 Enemy-tagged objects exist, advancing both indices
 * and wrapping each to 0 at its array's end.
 */
using System;
using UnityEngine;

[Serializable]
public class ZpmbieSpawnPoint : MonoBehaviour
{
	public GameObject[] obj;

	public float Delay;

	private float timer;

	public int rand;

	private int spawnIndex;

	public GameObject[] spawn_point;

	public virtual void Start()
	{
		int num = UnityEngine.Random.Range(0, obj.Length);
		timer = Delay;
		UnityEngine.Object.Instantiate(obj[num], gameObject.transform.position, obj[num].transform.rotation);
	}

	public virtual void Update()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		if (timer > 0)
		{
			timer = timer - Time.deltaTime;
		}
		else
		{
			// At the cap the timer stays expired, so a spawn happens on the first frame the count
			// drops below 12.
			if (enemies.Length >= 12)
			{
				return;
			}
			timer = Delay;
			if (rand < obj.Length)
			{
				UnityEngine.Object.Instantiate(obj[rand], spawn_point[spawnIndex].transform.position, obj[rand].transform.rotation);
			}
			if (rand < obj.Length - 1)
			{
				rand = rand + 1;
			}
			else
			{
				rand = 0;
			}
			if (spawnIndex < spawn_point.Length - 1)
			{
				spawnIndex = spawnIndex + 1;
			}
			else
			{
				spawnIndex = 0;
			}
		}
	}
}
