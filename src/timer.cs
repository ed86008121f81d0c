/*
 * Counts down startTime seconds from Start and shows the whole seconds left on the object named
 * Timer, stopping at 0.
 */
using UnityEngine;

[System.Serializable]
public class timer : MonoBehaviour
{
	public float startTime;
	public float endTime;
	public TextMesh textMesh;
	
	public virtual  void Start()
	{
		endTime = Time.time + startTime;
		textMesh = (TextMesh) GameObject.Find("Timer").GetComponent(typeof(TextMesh));
		textMesh.text = "Timer";
	}
	
	public virtual  void Update()
	{
		// The cast truncates, so 4.7 seconds left shows as 4.
		var secondsLeft = (int) (endTime - Time.time);
		if (secondsLeft < 0) {
			secondsLeft = 0;
		}
		textMesh.text = secondsLeft.ToString();
	}
	
	public virtual  void Main(){}
}
