/*
 * Scrolls the main texture sideways at 0.1 per second.
 */
using UnityEngine;

public class ScrollWater : MonoBehaviour {
	
	private Material myMaterial;
	
	private float off;
	
	void Start () {
		myMaterial=transform.renderer.material;
	}
	
	void Update () {
		off-=Time.deltaTime*0.1f;
		
		myMaterial.mainTextureOffset=new Vector2(off,0);
	}
}
