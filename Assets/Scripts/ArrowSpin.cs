/*
 * Drives one fired arrow: in flight it spins about its vertical axis and drags a flat shadow along
 * the ground. Each trigger contact is classed by tag as a miss, a free pass-through or a scoring
 * hit. Hits lower a TargetMove's life and update the static counters on SpawnTargets, and misses
 * set SpawnTargets.lostLife. Each outcome spawns an ArrowMessage label. The stuck and missed flags
 * stop later contacts from scoring or penalizing again.
 */
using UnityEngine;

public class ArrowSpin : MonoBehaviour {

	public GameObject shadowPrefab;
	public GameObject messagePrefab;
	public GameObject ripplePrefab;
	public int power;
	public int angle;
	public int damage;

	private Transform myTransform;
	private Transform myShadow;
	
	private GameObject newShadow;
	private GameObject newMessage;
	
	private float turnSpeed;
	
	private bool stuck;
	private bool noPenalty;
	private bool skipHit;
	private bool missed;
	private bool removedShadow;
	
	private int randomSound;
	
	private TargetMove targetScript;
	private SpawnTargets mainScript;
	private ArrowMessage messageScript;
	
	void Start () {
		myTransform=transform;
		
		mainScript=(SpawnTargets)Camera.main.GetComponent("SpawnTargets");
		
		// Random starting yaw so arrows don't all look alike.
		myTransform.Rotate(Vector3.up*Random.Range(0,360));
		newShadow=Instantiate(shadowPrefab) as GameObject;
		myShadow=newShadow.transform;
		// The shadow is squashed and kept at height 0.5 under the arrow's x and z.
		myShadow.localScale=new Vector3(0.2f,1,1);
		myShadow.position=new Vector3(myTransform.position.x,0.5f,myTransform.position.z);
		myShadow.parent=myTransform;
		// The integer Random.Range gives -3 to 3, so some arrows don't spin at all.
		turnSpeed=Random.Range(-3,4);
	}
	
	void Update () {
		if(!stuck && !missed){
			myTransform.Rotate(Vector3.up*Time.deltaTime*200*turnSpeed);
			// Once the arrow reaches y 0 or below, the shadow is removed for good.
			if(!removedShadow){
				if(myTransform.position.y>0){
					myShadow.position=new Vector3(myTransform.position.x,0.5f,myTransform.position.z);
				} else {
					Destroy(myShadow.gameObject);
					removedShadow=true;
				}
			}
		}
	}
	
	/// <summary>
	/// A physical contact with a NoStick surface bounces with a sound, and any other surface embeds
	/// the arrow. If the arrow hasn't already missed, the first such contact also counts as a miss.
	/// </summary>
	void OnCollisionEnter (Collision col) {
		if(stuck){
			return;
		}
		
		if(col.transform.tag!="NoStick"){
			Stick(col.transform);
		} else {
			randomSound=Random.Range(0,mainScript.bounceSounds);
			audio.PlayOneShot(mainScript.bounceSound[randomSound]);
		}
		if(!missed){
			missed=true;
			SpawnTargets.lostLife=true;
			CreateMessage("Missed!");
		}
		
	}
	
	void OnTriggerEnter (Collider col) {
		if(col.tag!="Apple" && col.tag!="Balloon"){
			// The arrow's own collider stays on only for apples and balloons.
			collider.enabled=false;
		}
		
		// These flags are reset for each contact: skipHit blocks scoring and noPenalty blocks
		// sticking to the hit object.
		skipHit=false;
		noPenalty=false;

		// A finished arrow reacts only to DeleteAll, by destroying itself.
		if(stuck || missed){
			if(col.tag=="DeleteAll"){
				Destroy(gameObject);
			}
			return;
		}
		
		switch(col.tag){
		case "Water":
			if(!missed){
				randomSound=Random.Range(0,mainScript.splashSounds);
				audio.PlayOneShot(mainScript.splashSound[randomSound]);
				skipHit=true;
				noPenalty=true;
				missed=true;
				SpawnTargets.lostLife=true;
				// The ripple is placed just above the water at y 0.1.
				Instantiate(ripplePrefab,new Vector3(myTransform.position.x,0.1f,myTransform.position.z),Quaternion.identity);
				CreateMessage("Missed!");
			}
			break;
		case "DeleteAll":
			if(!missed){
				skipHit=true;
				missed=true;
				SpawnTargets.lostLife=true;
				CreateMessage("Missed!");
			}
			break;
		case "Foliage":
			randomSound=Random.Range(0,mainScript.foliageSounds);
			audio.PlayOneShot(mainScript.foliageSound[randomSound]);
			noPenalty=true;
			skipHit=true;
			break;
		case "Balloon":
			randomSound=Random.Range(0,mainScript.popSounds);
			audio.PlayOneShot(mainScript.popSound[randomSound]);
			noPenalty=true;
			Damage(col.transform,true);
			CreateMessage("Hit!");
			break;
		case "Apple":
			Connect(col.transform);
			noPenalty=true;
			Damage(col.transform,true);
			CreateMessage("Hit!");
			break;
		case "Bull":
			// The ring's TargetMove sits two levels above the collider that was hit.
			Damage(col.transform.parent.parent,false);
			SpawnTargets.bull++;
			CreateMessage("Bull's Eye!");
			break;
		case "Target":
			Damage(col.transform.parent.parent,false);
			CreateMessage("Hit!");
			break;
		}

		if(missed){
			return;
		}

		// Chain is cast to int before multiplying: with chain 3 a bull's eye adds 150 and a plain
		// hit adds 30.
		if(!skipHit){
			SpawnTargets.hits++;
			if(col.tag=="Bull"){
				SpawnTargets.score+=(int)SpawnTargets.chain*50;
			} else {
				SpawnTargets.score+=(int)SpawnTargets.chain*10;
			}
		}

		// Marks apple and balloon hits as finished without setting lostLife.
		if(col.tag=="Apple" || col.tag=="Balloon"){
			missed=true;
		}
		
		if(!noPenalty){
			// The arrow embeds in the parent of the part it hit.
			Stick(col.transform.parent);
		}
	}

	void CreateMessage (string text) {
		newMessage=Instantiate(messagePrefab,myTransform.position,Quaternion.identity) as GameObject;
		messageScript=newMessage.GetComponent<ArrowMessage>();
		messageScript.message=text;
	}

	/// <summary>
	/// A one-hit kill sets life to 0, and otherwise damage is subtracted. A target already at 0 or
	/// below is ignored, so no kill is counted twice. On a kill a frog's patience drops to a tenth,
	/// other targets' patience goes to zero, and kills, chain and gameSpeed (+0.2) rise.
	/// </summary>
	void Damage (Transform hit, bool oneHitKill=false) {
		targetScript=(TargetMove)hit.GetComponent("TargetMove");
		if(!targetScript){
			targetScript=(TargetMove)hit.parent.parent.GetComponent("TargetMove");
		}

		if(targetScript.life<=0){
			return;
		}
		
		if(oneHitKill){
			targetScript.life=0;
		} else {
			targetScript.life-=damage;
		}
		if(targetScript.life<=0){
			if(targetScript.type==TargetMove.TargetType.frog){
				targetScript.patience*=0.1f;
			} else {
				targetScript.patience=0;
			}
			targetScript.wasDestroyed=true;
			SpawnTargets.kills++;
			SpawnTargets.chain++;
			SpawnTargets.gameSpeed+=0.2f;
		}
	}

	/// <summary>
	/// The apple becomes a child of the arrow and loses its collider, so it rides along without
	/// triggering again.
	/// </summary>
	void Connect (Transform stickTo) {
		stickTo.parent=myTransform;
		Destroy(stickTo.collider);
		randomSound=Random.Range(0,mainScript.stickSounds);
		audio.PlayOneShot(mainScript.stickSound[randomSound]);
	}
	
	void Stick (Transform stickTo) {
		// On level index 5 the shadow is removed as soon as the arrow sticks.
		if(_PlayerStats.levelPlaying==5 && !removedShadow){
			Destroy(myShadow.gameObject);
			removedShadow=true;
		}
		stuck=true;
		myTransform.parent=stickTo;
		if(!removedShadow){
			myShadow.parent=myTransform;
		}
		randomSound=Random.Range(0,mainScript.impactSounds);
		audio.PlayOneShot(mainScript.impactSound[randomSound]);
		// Removing the first child, the collider and the rigidbody freezes the arrow in place
		// under stickTo.
		Destroy(myTransform.GetChild(0).gameObject);
		Destroy(collider);
		Destroy(rigidbody);
	}
}
