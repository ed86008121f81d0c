/*
 * Keeps the chosen player count across scene loads and uses it to set up a match. The object
 * survives loads, so OnLevelWasLoaded runs for each new level. On level 1 it runs a loop that
 * reads the Horizontal1 axis, steps the static Players count between 1 and 6 and shows it on the
 * object tagged playersnumber. On level 2 it turns on that many ht-tagged objects and spawns that
 * many player prefabs at the matching ps-tagged points. FixedUpdate keeps the count text current
 * on level 1 and leaves level 2 for the menu scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HighScore : MonoBehaviour
{
	public GameObject playertext;
	/// <summary>
	/// Static, so the count is shared by every instance and keeps its value across scene loads; it
	/// starts at 1 and the level 1 loop holds it within 1 to 6.
	/// </summary>
	[System.NonSerialized]
	public static int Players=1;
	/// <summary>
	/// Seconds to wait after each change of the count, so a held stick steps it once per 0.25
	/// seconds by default.
	/// </summary>
	public float keyDelay;
	/// <summary>
	/// Player prefabs by slot; level 2 uses entries 0 to Players - 1, so this needs as many entries
	/// as the largest count chosen, up to 6.
	/// </summary>
	public GameObject[] players;
	private  menumanagermain Menu;
	public int playtimersub;
	public TextMesh textMesh;
	
	public HighScore()
	{
		keyDelay = 0.25f;
	}
	
	public virtual  void Awake()
	{
		// Keeping this object alive across loads is what lets OnLevelWasLoaded and FixedUpdate run
		// on both level 1 and level 2.
		DontDestroyOnLoad(transform.gameObject);
	}
	
	/// <summary>
	/// Returning IEnumerator lets Unity run this as a coroutine, so the level 1 loop can wait
	/// between frames.
	/// </summary>
	public virtual IEnumerator OnLevelWasLoaded(int level)
	{
		if (Application.loadedLevel == 1) {
			Menu = (menumanagermain) GameObject.FindWithTag("menu").gameObject.GetComponent("menumanagermain");
			CancelInvoke();
			// Looked up again on each load of level 1, since the text object belongs to the newly
			// loaded scene.
			playertext = GameObject.FindWithTag("playersnumber").gameObject;
			if (Application.loadedLevel == 1) {
				// Polls once a frame until another level is loaded; the yield break after it keeps
				// this call from reaching the level 2 branch, which runs in that level's own call.
				while (Application.loadedLevel == 1) {
					((TextMesh)playertext.GetComponent(typeof(TextMesh))).text = Players.ToString();
					// Only a push past 0.9 either way counts, so small tilts of the stick leave
					// the count alone.
					if (Input.GetAxisRaw("Horizontal1") < -0.9f) {
						Players--;
						// Lower clamp: at 1, a left push gives 0 and is set back to 1.
						if (Players < 1) {
							Players = 1;
						}
						((TextMesh)playertext.GetComponent(typeof(TextMesh))).text = Players.ToString();
						// Pausing after a change makes a held stick step once per keyDelay instead
						// of once a frame.
						yield return new WaitForSeconds(keyDelay);
					} else if (Input.GetAxisRaw("Horizontal1") > 0.9f) {
						Players++;
						// Upper clamp: at 6, a right push gives 7 and is set back to 6.
						if (Players >= 6) {
							Players = 6;
						}
						((TextMesh)playertext.GetComponent(typeof(TextMesh))).text = Players.ToString();
						yield return new WaitForSeconds(keyDelay);
					}
					// Waits one frame when there was no push, or after the pause above.
					yield return null;
				}
				yield break;
			}
		}
		// Each count from 1 to 6 has its own block; with Players 3, ht1 to ht3 are turned on, ht4
		// to ht6 off, and players[0] to players[2] spawn at ps1 to ps3 with this object's
		// rotation.
		if (Application.loadedLevel == 2) {
			if (Players == 1) {
				GameObject.FindWithTag("ht1").gameObject.active = true;
				GameObject.FindWithTag("ht2").gameObject.active = false;
				GameObject.FindWithTag("ht3").gameObject.active = false;
				GameObject.FindWithTag("ht4").gameObject.active = false;
				GameObject.FindWithTag("ht5").gameObject.active = false;
				GameObject.FindWithTag("ht6").gameObject.active = false;
				Instantiate(players[0], GameObject.FindWithTag("ps1").gameObject.transform.position, transform.rotation);
			}
			if (Players == 2) {
				GameObject.FindWithTag("ht1").gameObject.active = true;
				GameObject.FindWithTag("ht2").gameObject.active = true;
				GameObject.FindWithTag("ht3").gameObject.active = false;
				GameObject.FindWithTag("ht4").gameObject.active = false;
				GameObject.FindWithTag("ht5").gameObject.active = false;
				GameObject.FindWithTag("ht6").gameObject.active = false;
				Instantiate(players[0], GameObject.FindWithTag("ps1").gameObject.transform.position, transform.rotation);
				Instantiate(players[1], GameObject.FindWithTag("ps2").gameObject.transform.position, transform.rotation);
			}
			if (Players == 3) {
				GameObject.FindWithTag("ht1").gameObject.active = true;
				GameObject.FindWithTag("ht2").gameObject.active = true;
				GameObject.FindWithTag("ht3").gameObject.active = true;
				GameObject.FindWithTag("ht4").gameObject.active = false;
				GameObject.FindWithTag("ht5").gameObject.active = false;
				GameObject.FindWithTag("ht6").gameObject.active = false;
				Instantiate(players[0], GameObject.FindWithTag("ps1").gameObject.transform.position, transform.rotation);
				Instantiate(players[1], GameObject.FindWithTag("ps2").gameObject.transform.position, transform.rotation);
				Instantiate(players[2], GameObject.FindWithTag("ps3").gameObject.transform.position, transform.rotation);
			}
			if (Players == 4) {
				GameObject.FindWithTag("ht1").gameObject.active = true;
				GameObject.FindWithTag("ht2").gameObject.active = true;
				GameObject.FindWithTag("ht3").gameObject.active = true;
				GameObject.FindWithTag("ht4").gameObject.active = true;
				GameObject.FindWithTag("ht5").gameObject.active = false;
				GameObject.FindWithTag("ht6").gameObject.active = false;
				Instantiate(players[0], GameObject.FindWithTag("ps1").gameObject.transform.position, transform.rotation);
				Instantiate(players[1], GameObject.FindWithTag("ps2").gameObject.transform.position, transform.rotation);
				Instantiate(players[2], GameObject.FindWithTag("ps3").gameObject.transform.position, transform.rotation);
				Instantiate(players[3], GameObject.FindWithTag("ps4").gameObject.transform.position, transform.rotation);
			}
			if (Players == 5) {
				GameObject.FindWithTag("ht1").gameObject.active = true;
				GameObject.FindWithTag("ht2").gameObject.active = true;
				GameObject.FindWithTag("ht3").gameObject.active = true;
				GameObject.FindWithTag("ht4").gameObject.active = true;
				GameObject.FindWithTag("ht5").gameObject.active = true;
				GameObject.FindWithTag("ht6").gameObject.active = false;
				Instantiate(players[0], GameObject.FindWithTag("ps1").gameObject.transform.position, transform.rotation);
				Instantiate(players[1], GameObject.FindWithTag("ps2").gameObject.transform.position, transform.rotation);
				Instantiate(players[2], GameObject.FindWithTag("ps3").gameObject.transform.position, transform.rotation);
				Instantiate(players[3], GameObject.FindWithTag("ps4").gameObject.transform.position, transform.rotation);
				Instantiate(players[4], GameObject.FindWithTag("ps5").gameObject.transform.position, transform.rotation);
			}
			if (Players == 6) {
				GameObject.FindWithTag("ht1").gameObject.active = true;
				GameObject.FindWithTag("ht2").gameObject.active = true;
				GameObject.FindWithTag("ht3").gameObject.active = true;
				GameObject.FindWithTag("ht4").gameObject.active = true;
				GameObject.FindWithTag("ht5").gameObject.active = true;
				GameObject.FindWithTag("ht6").gameObject.active = true;
				Instantiate(players[0], GameObject.FindWithTag("ps1").gameObject.transform.position, transform.rotation);
				Instantiate(players[1], GameObject.FindWithTag("ps2").gameObject.transform.position, transform.rotation);
				Instantiate(players[2], GameObject.FindWithTag("ps3").gameObject.transform.position, transform.rotation);
				Instantiate(players[3], GameObject.FindWithTag("ps4").gameObject.transform.position, transform.rotation);
				Instantiate(players[4], GameObject.FindWithTag("ps5").gameObject.transform.position, transform.rotation);
				Instantiate(players[5], GameObject.FindWithTag("ps6").gameObject.transform.position, transform.rotation);
			}
		}
	}
	
	public virtual  void FixedUpdate()
	{
		// Rewrites the count text each physics step on level 1, alongside the loop above.
		if (Application.loadedLevel == 1) {
			((TextMesh)playertext.GetComponent(typeof(TextMesh))).text = Players.ToString();
		}
		// Releasing Fire3 during level 2 loads the scene named menu; IAP starts a purchase on the
		// same button release.
		if (Application.loadedLevel == 2 && Input.GetButtonUp("Fire3")) {
			Application.LoadLevel("menu");
		}
	}
	
	public virtual  void Main(){}
}
