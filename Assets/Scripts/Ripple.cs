/*
 * Grows a water ripple from zero to 2.5 scale while it fades to clear over one second, then
 * destroys it.
 */
using UnityEngine;

public class Ripple : MonoBehaviour {
	
	private Transform myTransform;
	private float scale;
	
	void Start () {
		myTransform=transform;
		myTransform.localScale=Vector3.zero;
		myTransform.eulerAngles=new Vector3(270,180,180);
	}
	
	void Update () {
		if(scale<1){
			scale+=Time.deltaTime;
			myTransform.localScale=new Vector3(scale,scale,scale)*2.5f;
			renderer.material.SetColor("_Color",new Color(1,1,1,1-scale));
		} else {
			Destroy(gameObject);
		}
	}
}
