/*
 * Turns a menu item blue when told it is selected and restores the color it had at Start
 * otherwise; clearing the color flag turns both off.
 */
using UnityEngine;

[System.Serializable]
public class MenuGame : MonoBehaviour
{
	private Color newColor;
	public bool color;
	
	public MenuGame()
	{
		color = true;
	}
	
	public virtual  void Start()
	{
		if (color) {
			newColor = transform.renderer.material.color;
		}
	}
	
	public virtual  void OnSelected(bool on)
	{
		if (color) {
			if (on) {
				renderer.material.color = Color.blue;
			} else {
				renderer.material.color = newColor;
			}
		}
	}
	
	public virtual  void Main(){}
}
