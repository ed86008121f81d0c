/*
 * Gives this object's material a new random opaque color every time seconds, beginning startdelay
 * seconds after Main starts the repeat.
 */
using UnityEngine;

[System.Serializable]
public class changecolor : MonoBehaviour
{
	public float time;
	public Color newColor;
	public int  startdelay;
	
	public changecolor()
	{
		time = 0.3f;
	}
	
	public virtual  void RandomColor()
	{
		newColor = new Color(Random.value, Random.value, Random.value, 1);
		renderer.material.color = newColor;
	}
	
	public virtual  void Main()
	{
		InvokeRepeating("RandomColor", startdelay, time);
	}
}
