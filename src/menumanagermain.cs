/*
 * Moves the camera between menu screens and starts the singleplayer scene. Each physics step
 * points cam at the current screen; Fire2 returns to screen 0, and Fire1 on screen 0 moves to
 * screen 1 and blocks Fire1 for half a second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class menumanagermain : MonoBehaviour
{
	public  SmoothFollow2 cam;
	public Transform[] Menus;
	public int currentMenu;
	public float keyDelay;
	private bool canpress;
	
	public menumanagermain()
	{
		keyDelay = 0.25f;
		canpress = true;
	}
	
	public virtual  void OnLevelWasLoaded(int level)
	{
		if (Application.loadedLevel == 1) {
			cam.target = Menus[currentMenu];
		}
	}
	
	public virtual  void FixedUpdate()
	{
		cam.target = Menus[currentMenu];
		if (Input.GetButtonUp("Fire2")) {
			currentMenu = 0;
		}
		if (Input.GetButtonUp("Fire1")) {
			if (currentMenu == 0) {
				canpress = false;
				currentMenu = 1;
				StartCoroutine(CanPress());
			}
			// Runs straight after the block above in the same step, so canpress is what stops one
			// Fire1 press from both reaching screen 1 and loading the game.
			if (currentMenu == 1 && canpress) {
				Application.LoadLevel("singleplayer");
			}
		}
		// The selected menu is told it is selected, the others that they are not.
		for (int m = 0; m < Menus.Length; m++)
			Menus[m].SendMessage("OnSelected", m == currentMenu);
	}
	
	public virtual IEnumerator CanPress()
	{
		yield return new WaitForSeconds(0.5f);
		canpress = true;
	}
	
	public virtual  void Main(){}
}
