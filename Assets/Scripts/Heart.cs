/*
 * Each frame this life icon shows full, with its effect on, while SpawnTargets.lives is at least
 * index, and empty otherwise.
 */
using UnityEngine;

public class Heart : MonoBehaviour {
	
	public int index;
	
	public Material fullHeart;
	public Material emptyHeart;
	
	public GameObject effect;
	
	private Renderer myRenderer;
	
	void Start () {
		myRenderer=transform.renderer;
	}
	
	void Update () {
		if(SpawnTargets.lives<index){
			myRenderer.material=emptyHeart;
			effect.SetActive(false);
		} else {
			myRenderer.material=fullHeart;
			effect.SetActive(true);
		}
	}
}
