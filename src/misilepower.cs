/*
 * A missile homes in on an object tagged enemy, turning to face it and moving toward it at speed
 * units per second each frame. Touching an enemy plays the sound, spawns a particle effect removed
 * after one second, and destroys the missile. Once Main is called, the missile flashes red every
 * 0.2 seconds and looks for an enemy every half second.
 */
using UnityEngine;
using System.Collections;

public class misilepower : MonoBehaviour {

    public void Start () {
        Enemy();
	}

    public void Enemy() {
        // With no enemy in the scene there is nothing to aim at, and the target is kept.
        GameObject enemy = GameObject.FindWithTag("enemy");
        if (enemy != null)
            target = enemy.transform;
    }

     public void Update () {
        // Without a target, the missile stays where it is.
        if (target != null)
        {
            transform.LookAt(target);
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position,target.position,step);
        }
    }

    public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "enemy")
            explode();
    }

    public void explode()
    {
        AudioSource.PlayClipAtPoint(this.sound, Vector3.zero);
        power = (GameObject)Instantiate(this.particle, transform.position, transform.rotation);
        Destroy(power, 1);
        Destroy(this.gameObject);
    }

     public void  Pulsates () {
        StartCoroutine(Pulsate());
	}


     public IEnumerator Pulsate() {
        GetComponent<Renderer>().material.color = Color.red;
        yield return new WaitForSeconds(0.1f);
        GetComponent<Renderer>().material.color = Color.black;
     }
    
     public void Main () {
        InvokeRepeating("Pulsates", 0, 0.2f);
        // Repeating Enemy lets the missile pick up another enemy once its current one is
        // destroyed.
        InvokeRepeating("Enemy", 0, 0.5f);
    }

    public Transform target;

    public GameObject particle;

    public float speed = 20;

    public AudioClip sound;

    private GameObject power;

    private Transform player;  
    
}
