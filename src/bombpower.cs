/*
 * Three seconds after it starts, the bomb plays its sound at the world origin, spawns a particle
 * effect that is destroyed one second later, and destroys itself. Once Main is called, the bomb
 * flashes white for 0.1 seconds every 0.2 seconds and stays black between flashes.
 */
using UnityEngine;
using System.Collections;

public class bombpower : MonoBehaviour {

    public IEnumerator Start () {
        yield return new WaitForSeconds(3);
        Explode();
	}

     public void Explode()
     {
         target = GameObject.FindWithTag("Player").transform;
         AudioSource.PlayClipAtPoint(this.sound, Vector3.zero);
         power =(GameObject) Instantiate(this.particle, transform.position, transform.rotation);
         Destroy(power, 1);
         Destroy(this.gameObject);
     }

	public void  Pulsates () {
        StartCoroutine(Pulsate());
	}


    public IEnumerator Pulsate() {
        GetComponent<Renderer>().material.color = Color.white;
        yield return new WaitForSeconds(0.1f);
        GetComponent<Renderer>().material.color = Color.black;
    }

    public void Main () {
        InvokeRepeating("Pulsates", 0, 0.2f);
    }

    public GameObject particle;

    public AudioClip sound;

    private GameObject power;

    private Transform target;
}
