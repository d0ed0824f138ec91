/*
 * Fires an arrow on the Shoot message, aimed at newPosition, which ShootPosition sets just before
 * sending it. The shared shootDelay and gameOver on SpawnTargets gate every shot.
 */
using UnityEngine;

public class ShootAtGrid : MonoBehaviour {
	
	[HideInInspector]public Vector3 newPosition;
	
	public GameObject[] arrows;
	public AudioClip[] shootSound;
	
	private GameObject newArrow;
	
	private Vector3 startPos;
	
	private int shootSounds;

	private ArrowSpin arrowScript;
	
	void Start () {
		startPos=new Vector3(0,1,-10);
		shootSounds=shootSound.Length;
	}

	void Shoot () {
		if(SpawnTargets.gameOver || SpawnTargets.shootDelay>0){
			return;
		}
		SpawnTargets.shootDelay=1;
		SpawnTargets.shots++;
		audio.PlayOneShot(shootSound[Random.Range(0,shootSounds)]);
		newArrow=Instantiate(arrows[_PlayerStats.arrowLevel],startPos,Quaternion.identity) as GameObject;
		arrowScript=(ArrowSpin)newArrow.GetComponent("ArrowSpin");
		// When upgraded, the aim shifts along +x by exactly 0.3 of the target's x and uses the
		// prefab's angle. Otherwise the shift is 0.25 to 0.35 and the integer range adds -1, 0 or
		// 1 degree.
		if(_PlayerStats.upgraded==1){
			newArrow.transform.LookAt(newPosition+-Vector3.left*(newPosition.x*0.3f));
			newArrow.transform.Rotate(new Vector3(arrowScript.angle,0,0));
		} else {
			newArrow.transform.LookAt(newPosition+-Vector3.left*(newPosition.x*Random.Range(0.25f,0.35f)));
			newArrow.transform.Rotate(new Vector3(arrowScript.angle+Random.Range(-1,2),0,0));
		}
		
		// Launch force is the prefab's power times the player's bow power, along the arrow's local
		// up.
		newArrow.rigidbody.AddRelativeForce(Vector3.up*arrowScript.power*_PlayerStats.bowPower);
		newArrow.rigidbody.AddTorque(-Vector3.left);
	} 
}
