/*
 * Sends any colliding object tagged Player back to the world origin when it touches this border.
 */
using UnityEngine;

[System.Serializable]
public class Border : MonoBehaviour
{
	
	public virtual  void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Player") {
			collision.transform.position = Vector3.zero;
		}
	}
	
	public virtual  void Main(){}
}
