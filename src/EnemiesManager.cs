/*
 * Pools four zombie kinds. Awake pre-creates m_cacheNMax of each, disabled, parented here and
 * recorded in AllEnemies. Spawn picks a pool by EnemyType, reuses its last entry or instantiates a
 * new one, places it, sets its sorting layer, starts it walking and tracks it in spawnedEnemies.
 * DestroyEnemy returns an enemy to its pool or destroys it. Pouse toggles animator playback on
 * every enemy, and DifficultyUp, which BackgroundManager calls, is passed on to each spawn point.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemiesManager : MonoBehaviour {
	internal static EnemiesManager instance;
	public bool SpawnEnable;
	public List<ZombieBasic> AllEnemies; 
	public List<ZombieBasic> zombie1Cache;
	public List<ZombieBasic> zombie2Cache;
	public List<ZombieBasic> zombie3Cache;
	public List<ZombieBasic> zombie4Cache;
	public List<ZombieBasic> Attackers;
	public ZombieBasic Zombie1Prefab;
	public ZombieBasic Zombie2Prefab;
	public ZombieBasic Zombie3Prefab;
	public ZombieBasic Zombie4Prefab;
	public List<ZombieBasic> spawnedEnemies;
	public SpawnPoint[]  SpawnPoints;
	public GameObject SpawnPoint1;
	public int m_cache1Max = 6;
	public int m_cache2Max = 6;
	public int m_cache3Max = 6;
	public int m_cache4Max = 6;
	
	
	void Awake () {
		if (instance == null) 
		{
			instance = this;
			
		}else if(instance != null) {
			Destroy(gameObject);
		}
		zombie1Cache = new List<ZombieBasic> ();
		zombie2Cache = new List<ZombieBasic> ();
		zombie3Cache = new List<ZombieBasic> ();
		zombie4Cache = new List<ZombieBasic> ();
		// The four loops are the same apart from the prefab, the pool and the count.
		for (int i = 0; i<m_cache1Max; i++) {
						ZombieBasic _zombie = (ZombieBasic)Instantiate (Zombie1Prefab, Vector3.zero, Quaternion.identity);
			AllEnemies.Add(_zombie);
						_zombie.transform.parent = instance.transform;
						zombie1Cache.Add (_zombie);
						_zombie.Disable ();
				}
		for (int i = 0; i<m_cache2Max; i++) {
			ZombieBasic _zombie = (ZombieBasic)Instantiate (Zombie2Prefab, Vector3.zero, Quaternion.identity);
			AllEnemies.Add(_zombie);
			_zombie.transform.parent = instance.transform;
			zombie2Cache.Add (_zombie);
			_zombie.Disable ();
		}
		for (int i = 0; i<m_cache3Max; i++) {
			ZombieBasic _zombie = (ZombieBasic)Instantiate (Zombie3Prefab, Vector3.zero, Quaternion.identity);
			AllEnemies.Add(_zombie);
			_zombie.transform.parent = instance.transform;
			zombie3Cache.Add (_zombie);
			_zombie.Disable ();
		}
		for (int i = 0; i<m_cache4Max; i++) {
			ZombieBasic _zombie = (ZombieBasic)Instantiate (Zombie4Prefab, Vector3.zero, Quaternion.identity);
			AllEnemies.Add(_zombie);
			_zombie.transform.parent = instance.transform;
			zombie4Cache.Add (_zombie);
			_zombie.Disable ();
		}
		
	}
	
	void Start () {
	}

	public void Spawn(Vector3 position, int layer, EnemyType type)
	{
		ZombieBasic prefab;
		List<ZombieBasic>  cache;
		// Shaggy maps to pool 1, Musle to pool 2 and Croul to pool 4; any other type falls through
		// to pool 3, both here and in DestroyEnemy.
		if (type == EnemyType.Shaggy) {
						prefab = Zombie1Prefab;
						cache = zombie1Cache;
				} else if (type == EnemyType.Musle) {
						prefab = Zombie2Prefab;
						cache =  zombie2Cache;
				} else if (type == EnemyType.Croul) {
						prefab = Zombie4Prefab;
						cache = zombie4Cache;
				} else {
						prefab = Zombie3Prefab;
						cache = zombie3Cache;
				}
		if (cache.Count > 0) {
						int max = cache.Count;
						cache [max - 1].Enable ();

						cache [max - 1].transform.position = position;
						// The layer number picks the sorting layer, so layer 2 gives "Enemies2".
						cache[max-1].SetSoritngLayer("Enemies"+layer.ToString());
						cache [max - 1].Walk ();
						cache [max - 1].transform.parent = null;
						spawnedEnemies.Add (cache [max - 1]);
						cache.Remove (cache [max - 1]);
				} else {
						// An empty pool spawns a new instance; it joins AllEnemies and, once
						// returned, can fill the pool up to its cap.
						ZombieBasic _zombie = (ZombieBasic)Instantiate (prefab, position, Quaternion.identity);
			AllEnemies.Add(_zombie);
						spawnedEnemies.Add (_zombie);
			_zombie.type = type;
						_zombie.transform.GetComponent<Renderer > ().sortingLayerName = "Enemies" + layer.ToString();
			_zombie.SetSoritngLayer("Enemies"+layer.ToString());
						_zombie.Enable ();
						_zombie.Walk ();
				}
	}
	// Update is called once per frame
	void Update () {
		if (PuseButton.instance.GamePoused)
			return;
	}
	public void DestroyEnemy(ZombieBasic enemy, EnemyType type)
	{
		List<ZombieBasic>  cache;
		int max;
		if (type == EnemyType.Shaggy) {
				max = m_cache1Max;
				cache = zombie1Cache;
		} else if (type == EnemyType.Musle) {
				max = m_cache2Max;
				cache =  zombie2Cache;
		} else if (type == EnemyType.Croul) {
				max = m_cache4Max;
				cache = zombie4Cache;
		} else {
				max = m_cache3Max;
				cache = zombie3Cache;
		}

		// A pool never grows past its configured size. With m_cache1Max 6, spawning 8 Shaggy
		// empties the pool and creates 2 new ones. The first 6 returned go back into the pool, and
		// the last 2 are removed from the lists and destroyed a second later.
		if (cache.Count >= max) {
						AllEnemies.Remove(enemy);
						spawnedEnemies.Remove (enemy);				
						Destroy (enemy.transform.gameObject, 1.0f);
				} else {
						enemy.transform.parent = instance.transform;
						cache.Add (enemy);
				spawnedEnemies.Remove (enemy);
				}
	}

	public void StartSpawn()
	{
		SpawnEnable = true;
	}
	/// <summary>
	/// Passing true ends each animator's playback mode and false starts it. This covers every enemy
	/// in AllEnemies, pooled or spawned, and DestroyEnemy removes destroyed ones first.
	/// </summary>
	public void Pouse(bool resume)
	{
		foreach(ZombieBasic z in AllEnemies)
		{
			if(resume)
			{
				z.anim.StopPlayback();
			}else{
				z.anim.StartPlayback();
			}
		}
	}

	/// <summary>
	/// Each spawn point handles its own difficulty step.
	/// </summary>
	public void DifficultyUp()
	{
		foreach(SpawnPoint Point in SpawnPoints)
		{
			Point.DifficultyUp();
		}
	}
}
