/*
 * Counts collisions and swaps in the material mat on the second one; later collisions leave it
 * unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class changematerial : MonoBehaviour
{
	public Material mat;
	public int time;
	
	public virtual  void OnCollisionEnter(Collision collision)
	{
		time++;
		if (time == 2) {
			renderer.material = mat;
		}
	}
	
	public virtual  void Main(){}
}
