/*
 * Moves one player from its numbered input axes and fires the current ammo prefab along its fire
 * axes, with a cooldown between shots. Playernumber picks both the axes, such as Horizontal1 or
 * FireVertical2, and the ht-tagged object whose health component takes hits and heals. Tagged
 * pickups are destroyed on contact and change the ammo or fire rate, or turn on the shield, for a
 * short time.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class playercontroller : MonoBehaviour
{
	public float moveSpeed;
	public GameObject bullet;
	public GameObject bomb;
	public GameObject misile;
	public GameObject sheild;
	private GameObject Ammo;
	public float bulletSpeed;
	public float shootDelay;
	public  health Health;
	public int Playernumber;
	private bool canShoot;
	
	public playercontroller()
	{
		moveSpeed = 1f;
		bulletSpeed = 1f;
		shootDelay = 0.2f;
		canShoot = true;
	}
	
	public virtual  void Start()
	{
		// Needs an active object tagged ht plus Playernumber at Start, for example ht2 for player
		// 2.
		Health = (health) GameObject.FindWithTag("ht" + Playernumber).gameObject.GetComponent("health");
		Ammo = bullet;
	}
	
	public virtual  void FixedUpdate()
	{
		Vector3 v = new Vector3(Input.GetAxis("Horizontal" + Playernumber), Input.GetAxis("Vertical" + Playernumber), 0);
		// Scaling by Time.deltaTime makes moveSpeed a distance per second at full tilt.
		rigidbody.MovePosition(transform.position + (v * moveSpeed) * Time.deltaTime);
		if (Input.GetAxis("FireHorizontal" + Playernumber) != 0 || Input.GetAxis("FireVertical" + Playernumber) != 0) {
			if (canShoot) {
				audio.Stop();
				audio.Play();
				// Normalized so the shot's speed does not depend on how far the fire stick is
				// pushed.
				Vector3 direction = new Vector3(Input.GetAxis("FireHorizontal" + Playernumber), Input.GetAxis("FireVertical" + Playernumber), 0).normalized;
				GameObject bulletClone = (GameObject) Instantiate(Ammo, transform.position, Quaternion.LookRotation(direction));
				Destroy(bulletClone, 10);
				// VelocityChange adds speed directly, regardless of the bullet's mass, so
				// bulletSpeed is its launch speed.
				bulletClone.rigidbody.AddForce(direction * bulletSpeed, ForceMode.VelocityChange);
				// canShoot stays false until ShootDelay runs shootDelay seconds later; with
				// shootDelay 0 the next step can fire again.
				canShoot = false;
				Invoke("ShootDelay", shootDelay);
			}
		}
	}
	
	/// <summary>
	/// A coroutine, so a pickup can undo its effect after a wait.
	/// </summary>
	public virtual IEnumerator OnCollisionEnter(Collision collision)
	{
		rigidbody.velocity = Vector3.zero;
		if (collision.gameObject.tag == "enemy") {
			Health.damage();
		}
		if (collision.gameObject.tag == "phealth") {
			Health.heal();
			Destroy(collision.gameObject, 0);
		}
		if (collision.gameObject.tag == "pmashinegun") {
			Destroy(collision.gameObject, 0);
			// Zero delay lets a shot fire on every physics step for one second, after which the
			// delay is set to 0.2.
			shootDelay = 0;
			yield return new WaitForSeconds(1);
			shootDelay = 0.2f;
		}
		if (collision.gameObject.tag == "pbomb") {
			Destroy(collision.gameObject, 0);
			Ammo = bomb;
			yield return new WaitForSeconds(1);
			Ammo = bullet;
		}
		if (collision.gameObject.tag == "pseekingmisile") {
			Destroy(collision.gameObject, 0);
			Ammo = misile;
			yield return new WaitForSeconds(1);
			Ammo = bullet;
		}
		if (collision.gameObject.tag == "psheild") {
			Destroy(collision.gameObject, 0);
			sheild.active = true;
			yield return new WaitForSeconds(1.5f);
			sheild.active = false;
		}
	}
	
	public virtual  void OnCollisionExit(Collision collision)
	{
		rigidbody.velocity = Vector3.zero;
	}
	
	public virtual  void ShootDelay()
	{
		canShoot = true;
	}
	
	public virtual  void Main(){}
}
