using UnityEngine;

/// <summary>
/// The menu camera: each frame it moves smoothly towards target in x and y and keeps its own z.
/// </summary>
[System.Serializable]
public class SmoothFollow2 : MonoBehaviour
{
	public Transform target;
	public float smoothTime;
	
	public SmoothFollow2()
	{
		smoothTime = 0.3f;
	}
	
	public virtual  void Update()
	{
		Vector3 goal = new Vector3(target.position.x, target.position.y, transform.position.z);
		transform.position = Vector3.Lerp(transform.position, goal, Time.deltaTime / smoothTime);
	}
}
