using UnityEngine;
using System.Collections;

[System.Serializable]
public class Spawner : MonoBehaviour
{
	public GameObject[] powerups;
	public  Rigidbody Enemy;
	public Transform[] spawnlocation;
	public int spawnNumber;
	public int timebetweenwave;
	public float waitforspawn;
	private int sl;
	private GameObject power;
	public GameObject parent;
	private  Rigidbody Enemyp;
	
	public virtual  void Wave()
	{
		StartCoroutine(SpawnWave());
	}
	
	public virtual IEnumerator SpawnWave()
	{
		// Uses <=, so each wave spawns spawnNumber + 1 enemies, cycling round the spawn points.
		// spawnNumber 5 gives 6 enemies, then 11 on the next wave.
		// Each wave counts its own enemies, so a wave that starts before the last one ends does not
		// share or reset its count.
		int i = 0;
		while (i <= spawnNumber) {
			Enemyp = (Rigidbody) Instantiate(Enemy, spawnlocation[sl].position, transform.rotation);
			Enemyp.transform.parent = parent.transform;
			yield return new WaitForSeconds(waitforspawn);
			sl++;
			if (sl == spawnlocation.Length) {
				sl = 0;
			}
			i++;
		}
		spawnNumber += 5;
	}
	
	public virtual  void Powerupspawn()
	{
		// Integer Random.Range excludes the maximum, so x is -23..22 and y is -15..14. Each
		// power-up lasts 4 seconds.
		power = (GameObject) Instantiate(powerups[Random.Range(0, powerups.Length)], new Vector3(Random.Range(-23, 23), Random.Range(-15, 15), 0), transform.rotation);
		Destroy(power, 4);
	}
	
	public virtual  void Main()
	{
		InvokeRepeating("Wave", 1, timebetweenwave);
		// The interval is drawn once, between 0.5 and 2 seconds, and then stays fixed.
		InvokeRepeating("Powerupspawn", 0, Random.Range(0.5f, 2f));
	}
}
