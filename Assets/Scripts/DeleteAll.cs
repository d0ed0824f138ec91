/*
 * Destroys any object that enters this trigger, whatever its tag.
 */
using UnityEngine;

public class DeleteAll : MonoBehaviour {
	void OnTriggerEnter (Collider col) {
		Destroy(col.gameObject);
	}
}
