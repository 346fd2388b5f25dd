/*
 * While the player is controlled, not under attack and the game is unpaused, this counts down. On
 * expiry it launches the plane flyover and drops a GunBox at its position. It then waits a random
 * 10–30 s.
 */
using UnityEngine;

public class SpecialSpawnPoint : MonoBehaviour {

    public StartLayerName startingLayerName;
    
    public GunBox box;

    public float baseTimer = 10;
    public float minRandomDelay = 10.0f;
    public float maxRandomDelay = 30.0f;

	void Start () {
	
	}

    void Update()
    {
        if (PuseButton.instance.GamePoused) return;
        if (MyPlayer.instance.attacked || MyPlayer.instance.m_controled==false)
            return;

        baseTimer -= Time.deltaTime;

        if (baseTimer < 0)
        {
            
            baseTimer = GenRandDelay();
            SpawnSpecial();
        }
    }
    float GenRandDelay()
    {
        return Random.Range(minRandomDelay, maxRandomDelay);
    }

    public void SpawnSpecial()
    {
        KorwinAir.instance.StartKorwinAir();
        // Random.Range(1, 6) yields 1 to 5, cast to GunsType, so value 0 is never chosen.
        int gunType = Random.Range(1, 6);
        GunBox gunBox =(GunBox) GunBox.Instantiate(box, transform.position, Quaternion.identity);
        gunBox.SetBox((GunsType)gunType, startingLayerName);

    }
}
