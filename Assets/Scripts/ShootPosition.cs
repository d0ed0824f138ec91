/*
 * Turns a mouse click or a new touch into a shot by raycasting up to 5 units against layer 10
 * only. It copies the hit point to gridScript if one is set and sends Shoot to the collider it
 * hit.
 */
using UnityEngine;

public class ShootPosition : MonoBehaviour {

	public ShootAtGrid gridScript;
	
	private RaycastHit hit;
	private Ray ray;
	private Camera cam;
	private int cnt;
	private LayerMask layerMask;
	
	void Start () {
		cam=Camera.main;
		layerMask=1<<10;
	}
	
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			ray=cam.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit,5,layerMask)){
				if(gridScript){
					gridScript.newPosition=hit.point;
				}
				hit.collider.SendMessage("Shoot");
				return;
			}
		}
		
		// Only the first began touch that hits causes a shot.
		cnt=0;
		while(cnt<Input.touchCount){
			if(Input.GetTouch(cnt).phase==TouchPhase.Began){
				ray=cam.ScreenPointToRay(Input.GetTouch(cnt).position);
				if(Physics.Raycast(ray,out hit,5,layerMask)){
					if(gridScript){
						gridScript.newPosition=hit.point;
					}
					hit.collider.SendMessage("Shoot");
					return;
				}
			}
			cnt++;
		}
	}
}
