/*
 * Once Main runs, spawns a bullet here after one second, then every 0.8 seconds; each bullet lasts
 * ten seconds.
 */
using UnityEngine;

public class shoot : MonoBehaviour {

    public void EnemyShoot()
    {
        bullet = (GameObject)Instantiate(BullitPrefab, transform.position, Quaternion.identity);
        Destroy(bullet, 10);
    }

	public void Main () {
        InvokeRepeating("EnemyShoot", 1f, 0.8f);
	}

    public GameObject BullitPrefab;

    public GameObject bullet;
}
