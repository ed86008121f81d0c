/*
 * Keeps a best score in PlayerPrefs and shows it or the current run's score. On level 1
 * playerscore takes Sscore when higher and it is saved; on level 2 Sscore resets to 0. FixedUpdate
 * shows playerscore on level 1 and Sscore on level 2.
 */
using UnityEngine;

[System.Serializable]
public class score : MonoBehaviour
{
	public int playerscore;
	public GameObject Text;
	public GameObject display;
	public int Sscore;
	
	public virtual  void Start()
	{
		Sscore = PlayerPrefs.GetInt("Player Score");
	}
	
	public virtual  void OnLevelWasLoaded(int level)
	{
		if (Application.loadedLevel == 1 && Sscore > playerscore) {
			playerscore = Sscore;
			PlayerPrefs.SetInt("Player Score", Sscore);
		}
		if (Application.loadedLevel == 2) {
			Sscore = 0;
		}
	}
	
	public virtual  void FixedUpdate()
	{
		if (Application.loadedLevel == 1) {
			Text = GameObject.FindWithTag("singlescore").gameObject;
			((TextMesh) Text.GetComponent(typeof(TextMesh))).text = playerscore.ToString();
		}
		if (Application.loadedLevel == 2) {
			display = GameObject.FindWithTag("score").gameObject;
			((TextMesh) display.GetComponent(typeof(TextMesh))).text = Sscore.ToString();
		}
	}
	
	public virtual  void Main(){}
}
