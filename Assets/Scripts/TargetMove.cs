/*
 * Moves one spawned target through two phases. While patience, set per type in Start, counts down,
 * the target enters: it rises, swings, jumps, inflates, sinks or drifts. Once patience runs out it
 * leaves by its own route. Remove then frees its slot in SpawnTargets.occupied and destroys it.
 * Start fetches the SpawnTargets component from Camera.main for sound arrays, and the static
 * gameSpeed scales most speeds. The startSplash and endSplash flags ensure each phase plays its
 * splash sound and ripple at most once.
 */
using UnityEngine;

public class TargetMove : MonoBehaviour {
	
	public enum TargetType {
		still = 1,
		fish = 2,
		balloon = 3,
		apple = 4,
		frog = 5,
		sack = 6,
		inflate = 7,
		floating = 8,
	}
	
	public TargetType type;
	/// <summary>
	/// For balloon, apple and inflate, life at or below zero triggers Remove on any frame; floating
	/// only checks it after patience runs out.
	/// </summary>
	public int life;
	public GameObject ripplePrefab;
	public AudioClip croakSound;
	
	[HideInInspector]
	public int thisPoint;
	[HideInInspector]
	public float patience;
	[HideInInspector]
	public bool wasDestroyed;
	[HideInInspector]
	public Transform butt;
	
	
	private int direction;
	private int randomSound;
	/// <summary>
	/// Per-type speed; frogs never set it in Start, so it begins at 0 and serves as a short delay
	/// timer in their exit phase.
	/// </summary>
	private float targetSpeed;
	/// <summary>
	/// Current uniform scale of an inflate target, grown from 0 towards 1.
	/// </summary>
	private float scale;
	private Transform myTransform;
	private GameObject model;
	private bool startSplash;
	private bool endSplash;
	private bool croaked;
	private Vector3 targetPosition;
	private Vector3 startPos;
	private SpawnTargets mainScript;
	
	void Start () {
		myTransform = transform;
		
		mainScript = Camera.main.GetComponent<SpawnTargets>();
		
		startPos = myTransform.position;
		
		// Default entry time, which the switch below overrides for fish, apple, inflate and
		// floating.
		patience = 5f;
		
		switch (type) {
			
		case TargetType.fish:
			
			// The integer Range excludes its maximum, so the result is 0 or 1.
			direction = Random.Range(0, 2);
			
			targetSpeed = 20f * SpawnTargets.gameSpeed;
			patience = 2f;
			
			if (direction == 0) {
				myTransform.Rotate(Vector3.forward * 45);
			}
			else {
				myTransform.Rotate(-Vector3.forward * 45);
				myTransform.localScale = new Vector3(-1,1,1);
			}
			
			break;
			
		case TargetType.balloon:
			
			myTransform.Rotate(Vector3.up * Random.Range(0, 360));
			targetSpeed = Random.Range(0.5f, 0.8f) * SpawnTargets.gameSpeed;
			
			renderer.material.SetColor("_Color",new Color(Random.Range(0.5f, 1f), Random.Range(0.5f, 1f), Random.Range(0.5f, 1f), 1f));
			
			break;
		
		case TargetType.frog:
			
			// The jump rises 1.5 above the spawn height, whatever that height is.
			targetPosition = startPos + new Vector3(0, 1.5f, -1.5f);
			
			model = myTransform.Find("Frog").gameObject;
			model.animation.Play("Jump");
			
			break;
			
		case TargetType.apple:
			// Zero patience skips the entry phase, so the apple starts falling on its first
			// Update.
			patience = 0;
			
			targetSpeed = Random.Range(0.8f, 1f) * SpawnTargets.gameSpeed;
			
			break;
			
		case TargetType.inflate:
			
			// Starts invisible; Update grows the scale during the entry phase.
			myTransform.localScale = Vector3.zero;
			myTransform.Rotate(Vector3.up * Random.Range(0, 360));
			
			// The result lies in 0..inflateSounds-1 and indexes inflateSound, so that count must
			// not exceed the array length.
			randomSound = Random.Range(0, mainScript.inflateSounds);
			audio.PlayOneShot(mainScript.inflateSound[randomSound]);
			
			patience = 1.5f;
			
			targetSpeed = Random.Range(0.5f, 0.8f) * SpawnTargets.gameSpeed;
			
			renderer.material.SetColor("_Color",new Color(Random.Range(0.5f, 1f), Random.Range(0.5f, 1f), Random.Range(0.5f, 1f), 1f));
			
			break;
			
		case TargetType.floating:
			
			patience = 15f;
			
			break;
		}
	}
	
	void Update () {
		// These types can be removed the moment life runs out, in either phase.
		if (type == TargetType.balloon || type == TargetType.apple || type == TargetType.inflate) {
			if (life <= 0) {
				Remove();
			}
		}
		
		if (patience > 0) {
			patience -= Time.deltaTime;
			
			switch (type) {
				
				case TargetType.still:
					
					// Rises about one unit per second until y reaches 0.98.
					if (myTransform.position.y < 0.98f) {
						myTransform.Translate(Vector3.up * Time.deltaTime);	
					}
					
					break;
					
				case TargetType.fish:
					
					if (direction == 0) {
						myTransform.Rotate(Vector3.forward * Time.deltaTime * targetSpeed);
						
						if (!startSplash) {
							
							// Direction 0 starts at 45 degrees and turns at targetSpeed (20 deg/s
							// at gameSpeed 1), so it splashes about 1.75 s later when it passes
							// 80.
							if (myTransform.eulerAngles.z > 80) {
								randomSound = Random.Range(0, mainScript.splashSounds);
								audio.PlayOneShot(mainScript.splashSound[randomSound]);
								
								Instantiate(ripplePrefab, new Vector3(butt.position.x, 0.1f, butt.position.z), Quaternion.identity);
								startSplash = true;
							}
						}
					}
					else {
						myTransform.Rotate(-Vector3.forward * Time.deltaTime * targetSpeed);
					
						if (!startSplash) {
							
							// Direction 1 starts at -45, which eulerAngles reports as 315, so
							// decreasing angles cross 280 after about 1.75 s at gameSpeed 1.
							if (myTransform.eulerAngles.z < 280) {
								randomSound = Random.Range(0, mainScript.splashSounds);
								audio.PlayOneShot(mainScript.splashSound[randomSound]);
								
								Instantiate(ripplePrefab, new Vector3(butt.position.x, 0.1f, butt.position.z), Quaternion.identity);
								startSplash = true;
							}
						}
					}
					
					break;
					
				case TargetType.balloon:
					
					myTransform.Translate(Vector3.up * Time.deltaTime * targetSpeed);
					myTransform.Rotate(Vector3.up * Time.deltaTime * 10);
					
					break;
				
				case TargetType.frog:
					
					if (!startSplash) {
						// Splashes on the first frame the frog is above y 0.
						if (myTransform.position.y > 0) {
							randomSound = Random.Range(0, mainScript.splashSounds);
							audio.PlayOneShot(mainScript.splashSound[randomSound]);
							
							Instantiate(ripplePrefab, new Vector3(myTransform.position.x, 0.1f, myTransform.position.z), Quaternion.identity);
							startSplash = true;
						}
					}
					
					// Lerp with a factor of 2*deltaTime eases towards the target, slowing as it
					// gets closer.
					myTransform.position = Vector3.Lerp(myTransform.position, targetPosition, 2f * Time.deltaTime);
					
					break;
					
				case TargetType.sack:
					
					// Lowers the sack until its y reaches 4.5.
					if (myTransform.position.y > 4.5) {
						myTransform.Translate(-Vector3.up * Time.deltaTime * 2 * SpawnTargets.gameSpeed);
					}
					
					break;
					
				case TargetType.inflate:
					
					// Scale grows by one unit per second, so it reaches 1 in about a second,
					// within the 1.5 s patience. Resetting x and z rotation each frame keeps it
					// upright.
					if (scale < 1.0f) {
						scale += Time.deltaTime;
						
						myTransform.localScale = new Vector3(scale, scale, scale);
						myTransform.eulerAngles = new Vector3(0, myTransform.eulerAngles.y, 0);
					}
					
					break;
					
				case TargetType.floating:
					
					// The negated left vector is +x, so the target drifts right in world space at
					// half of gameSpeed.
					myTransform.Translate(-Vector3.left * Time.deltaTime * SpawnTargets.gameSpeed * 0.5f, Space.World);
					
					break;
			}
			
			
			
		}
		else {
			switch (type) {
				
				case TargetType.still:
					
					if (myTransform.position.y > -2f) {
						myTransform.Translate(-Vector3.up * Time.deltaTime);	
					}
					break;
					
				case TargetType.fish:
					
					if (direction == 0) {
						myTransform.Rotate(Vector3.forward * Time.deltaTime * targetSpeed);
						
						if (!endSplash) {
							
							if (myTransform.eulerAngles.z > 240) {
								randomSound = Random.Range(0, mainScript.splashSounds);
								audio.PlayOneShot(mainScript.splashSound[randomSound]);
								
								Instantiate(ripplePrefab, new Vector3(butt.position.x, 0.1f, butt.position.z), Quaternion.identity);
								endSplash = true;
							}
						}
						if (myTransform.eulerAngles.z > 350) {
							Remove();
						}
					}
					else {
						myTransform.Rotate(-Vector3.forward * Time.deltaTime * targetSpeed);
						
						if (!endSplash) {
							
							if (myTransform.eulerAngles.z < 120) {
								randomSound = Random.Range(0, mainScript.splashSounds);
								audio.PlayOneShot(mainScript.splashSound[randomSound]);
								
								Instantiate(ripplePrefab, new Vector3(butt.position.x, 0.1f, butt.position.z), Quaternion.identity);
								endSplash = true;
							}
						}
						
						if (myTransform.eulerAngles.z < 10) {
							Remove();
						}
					}
					break;
					
				case TargetType.balloon:
					
					myTransform.Translate(Vector3.up * Time.deltaTime * targetSpeed);
					myTransform.Rotate(Vector3.up * Time.deltaTime * 10);
					break;
					
				case TargetType.frog:
					
					// Runs once: it croaks, restarts the jump clip and aims 4 units down and 4
					// back from the current position.
					if (!croaked) {
						audio.PlayOneShot(croakSound);
						
						model.animation["Jump"].time = 0;
						model.animation.Play("Jump");
						
						targetPosition = myTransform.position + new Vector3(0, -4f, -4f);
						croaked = true;
					}
					
					// Waits about 0.2 s before sliding towards the exit target.
					if (targetSpeed < 0.2f) {
						targetSpeed += Time.deltaTime;
					}
					else {
						myTransform.position = Vector3.Lerp(myTransform.position, targetPosition, 0.8f * Time.deltaTime);
					}
					
					if (!endSplash) {
						if (myTransform.position.y < -0.3f) {
							
							Instantiate(ripplePrefab, new Vector3(myTransform.position.x, 0.1f, myTransform.position.z - 1.1f), Quaternion.identity);
							
							randomSound = Random.Range(0, mainScript.splashSounds);
							audio.PlayOneShot(mainScript.splashSound[randomSound]);
							
							endSplash = true;
						}
					}
					
					break;
					
				case TargetType.apple:
					
					if (!endSplash) {
						if (myTransform.position.y < -0.1f) {
							// Removes the collider once the apple is under water, so it can no
							// longer be hit.
							if (collider) {
								Destroy(collider);
							}
							
							Instantiate(ripplePrefab, new Vector3(myTransform.position.x, 0.1f, myTransform.position.z), Quaternion.identity);
							
							randomSound = Random.Range(0, mainScript.splashSounds);
							audio.PlayOneShot(mainScript.splashSound[randomSound]);
							
							endSplash = true;
						}
					}
					
					// Sinks until y is -0.2, then drifts along +x and is removed past x 15.
					if (myTransform.position.y > -0.2f) {
						myTransform.Translate(-Vector3.up * Time.deltaTime * targetSpeed);
					}
					else {
						myTransform.Translate(-Vector3.left * Time.deltaTime * 0.5f, Space.World);
						
						if (myTransform.position.x >  15) {
							Remove();
						}
					}
					
					break;
					
				case TargetType.sack:
					
					myTransform.Translate(Vector3.up * Time.deltaTime * SpawnTargets.gameSpeed);
					
					if (myTransform.position.y > 10) {
						Remove();
					}
					
					break;
					
				case TargetType.inflate:
					
					// Detaches from any parent so the world-space rise is not carried by parent
					// motion.
					myTransform.parent = null;
					
					myTransform.Translate(Vector3.up * Time.deltaTime * targetSpeed, Space.World);
					myTransform.Rotate(Vector3.up * Time.deltaTime * 10);
					
					break;
					
				case TargetType.floating:
					
					myTransform.Translate(-Vector3.left * Time.deltaTime * SpawnTargets.gameSpeed * 0.5f, Space.World);
					
					// Only frees the spawn slot; the drifting target is destroyed later by the
					// bounds check below.
					if (life <= 0) {
						SpawnTargets.occupied[thisPoint] = false;
					}
					
					break;
			}
			
			// Shared exit bounds for every type: out the bottom, the top or the right side.
			if (myTransform.position.y <= -2f || myTransform.position.y > 20f || myTransform.position.x > 15f) {
				Remove();	
			}
		}
	}
	
	void Remove(){
		SpawnTargets.occupied[thisPoint] = false;
		
		// Apples keep their GameObject; only the collider and this component go, so the apple
		// stays where it is and stops moving.
		if (type != TargetType.apple) {
			Destroy(gameObject);
		}
		else {
			if (collider) {
				Destroy(collider);
			}
			
			Destroy(this);
		}
	}
}
