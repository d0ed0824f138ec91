/*
 * Leaves spawned after the game's first second get a random spin.
 */
using UnityEngine;

public class Leaf : MonoBehaviour {
	void Start () {
		if(Time.time>1){
			rigidbody.AddTorque(new Vector3(Random.Range(-2,2),Random.Range(-2,2),Random.Range(-2,2)));
		}
	}
}
