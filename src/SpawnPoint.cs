/*
 * An enemy spawner that works only while unpaused and while EnemiesManager allows spawning. It
 * first waits firstSpawn seconds, then spawns a random enemy type from those its four flags
 * enable, at its own position and layer. Each spawn draws a new random delay. DifficultyUp shrinks
 * the delay range by 1% per call, down to floors.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnPoint : MonoBehaviour
{
    public float baseTimer = 0;
    public float firstSpawn = 0;
    public float minRandomDelay = 2.0f;
    public float maxRandomDelay = 10.0f;

    public float TotalminRandomDelay = 2.0f;
    public float TotalmaxRandomDelay = 10.0f;
    public EnemyType zombieType;
    public int layer = 1;

    public bool NormalZombie;
    public bool MusleZombie;
    public bool CroulZombie;
    public bool BirdZombie;

    public int count;

    List<EnemyType> TypesToSpawn;

	
    void Awake()
    {
    }
	void Start ()
    {
        TypesToSpawn = new List<EnemyType>();
        // The type list is built once here, so flag changes made later have no effect.
        baseTimer = firstSpawn;
        if (NormalZombie) TypesToSpawn.Add(EnemyType.Normal);
        if (MusleZombie) TypesToSpawn.Add(EnemyType.Musle);
        if (CroulZombie) TypesToSpawn.Add(EnemyType.Croul);
        if (BirdZombie) TypesToSpawn.Add(EnemyType.Zombird);
    }
	
	
	void Update ()
    {
        if (PuseButton.instance.GamePoused) return;
        if (EnemiesManager.instance.SpawnEnable == false)
            return;

        baseTimer -= Time.deltaTime;
        
        if (baseTimer<0)
        {
            baseTimer = GenRandDelay();
            Spawn();
        }
	}

    void Spawn()
    {
        count = TypesToSpawn.Count;
        // The integer Random.Range excludes its upper bound, so every enabled type is equally
        // likely; with all four flags off the list is empty and indexing it throws.
        int iTOSpawn = Random.Range(0,count);
        EnemyType typeToSpawn = TypesToSpawn[iTOSpawn];

        print("iType: "+iTOSpawn);
        
        
        EnemiesManager.instance.Spawn(transform.position, layer, typeToSpawn);
       
    }
    float GenRandDelay()
    {
        return Random.Range(minRandomDelay, maxRandomDelay);
    }

    public void DifficultyUp()
    {
        // Each call scales both bounds by 0.99, for example 5 → 4.95 → 4.9005, then clamps them to
        // the Total floors. With the defaults, the floors equal the starting values, so 9.9 clamps
        // back to 10 and the range never changes.
        minRandomDelay = minRandomDelay * 0.99f;
        maxRandomDelay = maxRandomDelay * 0.99f;

        if (minRandomDelay <= TotalminRandomDelay) minRandomDelay = TotalminRandomDelay;
        if (maxRandomDelay <= TotalmaxRandomDelay) maxRandomDelay = TotalmaxRandomDelay;
    }
}
