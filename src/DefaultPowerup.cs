/*
 * On contact with a Player-tagged object, plays the sound at the world origin, spawns a particle
 * effect lasting one second, and destroys itself.
 */
using UnityEngine;

public class DefaultPowerup : MonoBehaviour {

    public void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag=="Player")
        {
            AudioSource.PlayClipAtPoint(this.sound, Vector3.zero);
            power = (GameObject)Instantiate(particle, transform.position, transform.rotation);
            Destroy(power, 1);
            Destroy(this.gameObject);
        }
    }

    public GameObject particle;

    public AudioClip sound;

    private GameObject power;
}
