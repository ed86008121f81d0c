/*
 * An enemy chases a randomly chosen player for at most ten seconds. Each physics step it turns to
 * face that player and moves toward it at speed units per second. A hit from a Bullet, or a
 * collision with bombparticles particles, adds one point through the controller's score component,
 * plays the sound, spawns a particle effect lasting one second and destroys the enemy.
 */
using UnityEngine;

public class follow : MonoBehaviour {

	public void Start () {
        Destroy(this.gameObject, 10);
        this.players = HighScore.Players;
        this.scorecontroller = (score)GameObject.FindWithTag("controller").gameObject.GetComponent("score");
        // Integer Random.Range excludes its upper bound, so players + 1 lets it pick any of Player1 to
        // PlayerN.
        this.target = GameObject.FindWithTag("Player" + Random.Range(1,  this.players + 1).ToString()).transform;
	}
	
	public void FixedUpdate () {
        // If the chosen player has been destroyed, Player1 becomes the fallback target.
        if (this.target == null)
            this.target = GameObject.FindWithTag("Player1").transform;
        this.transform.LookAt(this.target);
        float step = speed * Time.deltaTime;
        this.transform.position = Vector3.MoveTowards(transform.position, target.position, step);
	}

    public void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag == "Bullet")
        {
            AudioSource.PlayClipAtPoint(this.sound, Vector3.zero);
            // The spawned copy replaces the prefab reference in particle, so the Destroy below
            // removes that copy and not the prefab.
            this.particle = (GameObject)Instantiate(this.particle, transform.position, transform.rotation);
            scorecontroller.Sscore = scorecontroller.Sscore + 1;
            Destroy(particle, 1);
            Destroy(gameObject);
        }
    }

    public void OnParticleCollision(GameObject other)
    {
        if (other.gameObject.tag == "bombparticles")
        {
            AudioSource.PlayClipAtPoint(this.sound,Vector3.zero);
            this.particle = (GameObject)Instantiate(this.particle, transform.position, transform.rotation);
            scorecontroller.Sscore = scorecontroller.Sscore + 1;
            Destroy(particle, 1);
            Destroy(gameObject);
        }
    }

    public Transform target;

    public score scorecontroller;

    public float speed=5;

    public GameObject particle;

    public int players;

    public AudioClip sound;
}
