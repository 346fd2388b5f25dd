/*
 * Keeps a pool of Bullet objects. Awake pre-creates m_cacheMax hidden bullets under this manager,
 * and Shoot fires the last pooled bullet, or a new one when the pool is empty. DestroyBullet
 * either puts a bullet back or destroys it, and m_bulletsInCache mirrors the pool size.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletManager : MonoBehaviour
{
internal static BulletManager instance;
public List<Bullet> bulletsCache;
public int m_cacheMax;
public int m_bulletsInCache;
public Bullet bulletPrefab;
public ParticleSystem blood;
	void Awake () {
		if (instance == null) 
		{
			instance = this;
			
		}else if(instance != null) {
			Destroy(gameObject);
		}
		bulletsCache = new List<Bullet> ();
		for (int i = 0; i<m_cacheMax; i++) {
			Bullet _bullet = (Bullet)Instantiate (bulletPrefab, Vector3.zero, Quaternion.identity);
			_bullet.transform.parent = instance.transform;
			bulletsCache.Add (_bullet);
			m_bulletsInCache = bulletsCache.Count;
		}

	}
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if (PuseButton.instance.GamePoused)
			return;
	}
public void Shoot(Vector3 position, Vector3 direction,float force, float damage)
{
if (bulletsCache.Count > 0) {
						int max = bulletsCache.Count;
						bulletsCache [max - 1].m_damage = damage;
						bulletsCache [max - 1].Activate (position, direction, force);
						// While flying, the bullet sits under GameManager instead of the pool.
						bulletsCache [max - 1].transform.parent = GameManager.instance.transform;
						bulletsCache.Remove (bulletsCache [max - 1]);
						m_bulletsInCache = bulletsCache.Count;

				} else {
			Bullet _bullet = (Bullet)Instantiate (bulletPrefab, Vector3.zero, Quaternion.identity);
						m_bulletsInCache = bulletsCache.Count;
			_bullet.m_damage = damage;
			_bullet.Activate(position,direction, force);
				}

}
	public void DestroyBullet(Bullet bullet)
	{
		// Returns are only accepted while the pool holds fewer than five, whatever m_cacheMax is.
		// With m_cacheMax 10, firing once leaves 9, and that bullet is destroyed on return, so the
		// pool stays at 9.
		if (bulletsCache.Count >= 5) {
						bullet.transform.parent = MusicManager.instance.transform;
						Destroy (bullet.transform.gameObject, 1.0f);
				} else {
						bullet.transform.parent = instance.transform;
						bulletsCache.Add (bullet);
			m_bulletsInCache = bulletsCache.Count;
				}
	}
}
