/*
 * Spawns a random debris prefab here with random yaw, then waits 30 to 60 seconds before the next.
 * The timer starts at zero, so the first spawn comes on the first frame.
 */
using UnityEngine;

public class SpawnDebris : MonoBehaviour {

	public GameObject[] debris;
	private int debrisAmount;
	
	private float debrisTime;
	
	private Transform myTransform;
	
	private GameObject newObject;
	
	void Start () {
		myTransform=transform;
		debrisAmount=debris.Length;
	}
	
	void Update () {
		if(debrisTime>0){
			debrisTime-=Time.deltaTime;
		} else {
			debrisTime=Random.Range(30f,60f);
			newObject=Instantiate(debris[Random.Range(0,debrisAmount)],myTransform.position,Quaternion.identity) as GameObject;
			newObject.transform.Rotate(Vector3.up*Random.Range(0,360));
		}
	}
}
