/*
 * Loads the scene named scene once time seconds have passed after Start; both values are set per
 * instance.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class nextscene : MonoBehaviour
{
	public float time;
	public string scene;
	
	public nextscene()
	{
		scene = "Scene";
	}
	
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(time);
		Application.LoadLevel(scene);
	}
	
	public virtual  void Main(){}
}
