/*
 * Tracks a counter ac shown on the Text object: it climbs by one every 0.2 seconds at first, drops
 * on damage and rises on heal up to 40. When ac reaches 0, the enemys object is destroyed and the
 * menu scene loads a second later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class health : MonoBehaviour
{
	public int ac;
	private  GameObject player;
	public GameObject enemys; 
	private int i;
	private int e;
	private bool dying;
	public AudioClip hurt;
	public GameObject Text;
	public int number;
	
	public health()
	{
		ac = 1;
		number = 1;
	}
	
	public virtual IEnumerator Start()
	{
		// Runs 21 times, for i from 0 to 20, so ac climbs from 1 to 22 over about 4.2 seconds
		// unless damage or heal changes it meanwhile.
		while (i <= 20) {
			yield return new WaitForSeconds(0.2f);
			i++;
			ac++;
		}
	}
	
	public virtual  void damage()
	{
		// Keeps ac from going below 0; the hurt sound plays only when a point is lost.
		if (ac > 0) {
			AudioSource.PlayClipAtPoint(hurt, Vector3.zero);
			ac--;
		}
	}
	
	public virtual  void heal()
	{
		// Caps ac at 40, so heal at 40 does nothing.
		if (ac < 40) {
			ac++;
		}
	}
	
	public virtual  void FixedUpdate()
	{
		((TextMesh)Text.GetComponent(typeof(TextMesh))).text = ac.ToString();
		// The death runs once, not again on every step while ac stays at 0.
		if (ac <= 0 && !dying) {
			dying = true;
			StartCoroutine(playerdie());
		}
	}
	
	public virtual IEnumerator playerdie()
	{
		Destroy(enemys);
		Destroy(player);
		yield return new WaitForSeconds(1);
		Application.LoadLevel("menu");
	}
	
	public virtual void  Main(){}
}
