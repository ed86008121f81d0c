/*
 * After the given number of seconds, makes the rigidbody physics-driven and pushes it downward
 * with a small force.
 */
using UnityEngine;
using System.Collections;

public class kinemetic : MonoBehaviour {

public float seconds;

	public IEnumerator Start () {
        yield return new WaitForSeconds(seconds);
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().AddForce(Vector3.down * 10);
	}
}
