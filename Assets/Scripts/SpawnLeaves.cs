/*
 * Every 3 to 15 seconds, drops a copy of the leaf prefab at a random point 8 to 12 units high.
 */
using UnityEngine;

public class SpawnLeaves : MonoBehaviour {
	
	public GameObject leaf;
	private float leafTime;
	
	void Update () {
		
		if (leafTime > 0.0f)
		leafTime -= Time.deltaTime;
		else {
			leafTime = Random.Range (3.0f, 15.0f);
			Instantiate (leaf, new Vector3 (Random.Range (-3.0f, 3.0f), Random.Range (8.0f, 12.0f), Random.Range (-3.0f, 3.0f)), Quaternion.identity);
		}
	}
}
