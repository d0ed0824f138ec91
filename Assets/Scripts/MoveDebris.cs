/*
 * Moves debris along +x at half a unit per second and destroys it past x 15.
 */
using UnityEngine;

public class MoveDebris : MonoBehaviour {
	
	private Transform myTransform;
	
	void Start () {
		myTransform=transform;
	}
	
	void Update () {
		myTransform.Translate(-Vector3.left*Time.deltaTime*0.5f,Space.World);
		
		if(myTransform.position.x>15){
			Destroy(gameObject);
		}
	}
}
