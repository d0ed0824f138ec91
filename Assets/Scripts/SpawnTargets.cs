/*
 * Runs one round of a target-shooting level. After a 2-second start delay it spawns one
 * level-specific target at a random free spawn point each time a gameSpeed-scaled countdown
 * expires, and it takes one life each time lostLife is raised. Round state lives in public static
 * fields that Start resets, so each scene load begins a fresh round. When lives reach zero, it
 * adds the round to _PlayerStats once and saves; GUITimer then drives a staged results screen in
 * OnGUI that ends in buttons for the level select or a retry. The spawn helpers share newTarget,
 * newButt and nextPoint, so CreateTarget must instantiate the target before calling them.
 */
using UnityEngine;

public class SpawnTargets : MonoBehaviour {
	
	[HideInInspector]
	public int impactSounds;
	[HideInInspector]
	public int popSounds;
	[HideInInspector]
	public int stickSounds;
	[HideInInspector]
	public int foliageSounds;
	[HideInInspector]
	public int bounceSounds;
	[HideInInspector]
	public int splashSounds;
	[HideInInspector]
	public int inflateSounds;
	
	/// <summary>
	/// Parallel to spawnPoints by index; a true entry makes Update skip that point.
	/// </summary>
	public static bool[] occupied;
	public static bool lostLife;
	public static bool gameOver;
	public static float hits;
	public static float chain;
	public static float shots;
	public static float timePlayed;
	public static float gameSpeed;
	public static float shootDelay;
	public static int bull;
	public static int kills;
	public static int score;
	public static int lives;
	
	public GUIStyle midGUI;
	public GUIStyle leftGUI;
	public GUIStyle rightGUI;
	
	public GameObject[] ambientLoops;
	public GameObject[] musicLoops;
	public GameObject[] targets;
	public GameObject targetButt;
	public GameObject opener;
	public GameObject targetBase;
	public GameObject hearts;
	
	public AudioClip[] impactSound;
	public AudioClip[] popSound;
	public AudioClip[] stickSound;
	public AudioClip[] foliageSound;
	public AudioClip[] bounceSound;
	public AudioClip[] splashSound;
	public AudioClip[] inflateSound;
	public AudioClip gameOverSound;
	public AudioClip cheerSound;
	public AudioClip GUISound;
	public AudioClip menuSound;
	
	private GameObject[] spawnPoints;
	private GameObject newTarget;
	private GameObject newButt;
	private GameObject newOpener;
	private int ambientLoop;
	private int spawnCount;
	private int nextPoint;
	private int GUICount;
	private float longestChain;
	private float countDown;
	private float accuracy;
	private float GUITimer;
	private float startDelay;
	private bool newHigh;
	private bool newPlayed;
	private bool ended;
	private string showScore;
	private TargetMove newScript;
	
	void Start () {
		// ambientLoop stays 0 for every other level, so ambientLoops needs at least two entries
		// for these four levels.
		if (_PlayerStats.levelPlaying == 1 || _PlayerStats.levelPlaying == 3 || 
		   _PlayerStats.levelPlaying == 4 || _PlayerStats.levelPlaying == 9)
			ambientLoop = 1;
		
		lostLife = false;
		gameOver = false;
		hits = 0.0f;
		bull = 0;
		shots = 0.0f;
		chain = 0.0f;
		score = 0;
		kills = 0;
		lives = 3;
		gameSpeed = 1.0f;
		timePlayed = 0.0f;
		GUICount = 1;
		startDelay = 2.0f;
		shootDelay = 0.0f;
		
		spawnPoints = GameObject.FindGameObjectsWithTag("SpawnPoint");
		spawnCount = spawnPoints.Length;
		occupied = new bool [spawnCount];
		
		impactSounds = impactSound.Length;
		popSounds = popSound.Length;
		stickSounds = stickSound.Length;
		foliageSounds = foliageSound.Length;
		bounceSounds = bounceSound.Length;
		splashSounds = splashSound.Length;
		inflateSounds = inflateSound.Length;
		
		ambientLoops[ambientLoop].SetActive(true);
		musicLoops[Random.Range (0, musicLoops.Length)].SetActive(true);
		
		// newTarget is only borrowed here to find and remove an object tagged Music.
		newTarget = GameObject.FindGameObjectWithTag("Music");
		if (newTarget)
		DestroyImmediate(newTarget);
		
		_PlayerStats.Load ();
		_PlayerStats.gamesPlayed ++;
	}
	
	void Update () {
		if (startDelay > 0.0f) {
			startDelay -= Time.deltaTime;
			return;
		}
		
		if (ended)
			return;
		
		if (gameOver) {
			GUITimer += Time.deltaTime * 1.2f;
			// GUITimer runs at 1.2 times real time, and GUICount starts at 1, so a click plays as
			// the timer passes 2, 3, 4, 5 and 6, once for each results row that OnGUI reveals.
			if ((int)GUITimer > 1 && (int)GUITimer > GUICount && GUICount < 6) {
				GUICount ++;
				audio.PlayOneShot (GUISound);
			}
			if (GUITimer >= 7.0f && newHigh && !newPlayed) {
				newPlayed = true;
				audio.PlayOneShot (cheerSound);
			}
			// 8 timer units is about 6.7 real seconds; after that Update returns early and only
			// OnGUI's buttons remain.
			if (GUITimer > 8.0f)
				ended = true;
		} else {
			timePlayed += Time.deltaTime;
			shootDelay -= Time.deltaTime * _PlayerStats.bowSpeed;
			
			// Each raised lostLife costs exactly one life and breaks the current chain; clearing
			// it here makes each raise count once.
			if (lostLife) {
				chain = 0.0f;
				lives --;
				lostLife = false;
			}
			
			if (chain > longestChain)
				longestChain = chain;
			
			// gameOver switches Update to the results branch from the next frame on, so
			// UpdateStats runs once per round.
			if (lives <= 0) {
				audio.PlayOneShot (gameOverSound);
				gameOver = true;
				LoadNextScene.showingStats = true;
				hearts.SetActive(false);
				UpdateStats();
			}
			
			// countDown starts at 0, so the first target appears as soon as the start delay ends;
			// CreateTarget resets it to 5, which gives one spawn every 2.5 seconds at gameSpeed 2.
			if (countDown > 0.0f)
				countDown -= Time.deltaTime * gameSpeed;
			else {
				nextPoint = Random.Range (0, spawnCount);
				
				// countDown stays expired, so a busy point just means another random try on the
				// next frame; while every point is occupied, nothing spawns.
				if (occupied[nextPoint])
					return;
				CreateTarget ();
			}
		}
	}
	
	void CreateTarget () {
		// targets is indexed by level, so it needs an entry for every levelPlaying value.
		newTarget = Instantiate (targets[_PlayerStats.levelPlaying], spawnPoints[nextPoint].transform.position, Quaternion.identity) as GameObject;
		newScript = newTarget.GetComponent<TargetMove>();
		// The first switch picks the levels that get a butt; the second adds level extras and must
		// follow it, because level 1 hands the just-made newButt to TargetMove.
		switch (_PlayerStats.levelPlaying) {
		case 0:
		case 1:
		case 3:
		case 5:
		case 6:
		case 9:
			CreateButt();
			break;
		default:
			break;
		}
		switch (_PlayerStats.levelPlaying) {
		case 6:
		case 0:
			CreateBase();
			OpenTrapDoor();
			break;
		case 1:
			newScript.butt = newButt.transform;
			break;
		case 8:
			newTarget.transform.parent = spawnPoints[nextPoint].transform;
			break;
		default:
			break;
		}
		// TargetMove gets its spawn index, and the point stays marked busy until its occupied
		// entry is cleared.
		newScript.thisPoint = nextPoint;
		countDown = 5.0f;
		occupied[nextPoint] = true;
	}
	
	void CreateButt () {
		// Rotation is identity, so the local Translate below acts as a world offset from 0.5
		// behind the spawn point; level 1, for example, ends 1.5 lower and 0.05 behind it.
		newButt = Instantiate (targetButt, spawnPoints[nextPoint].transform.position - Vector3.forward * 0.5f, Quaternion.identity) as GameObject;
		switch (_PlayerStats.levelPlaying) {
		case 0:
		case 6:
			newButt.transform.Translate (new Vector3 (0.0f, 0.5f, 0.45f));
			newButt.transform.Rotate (-Vector3.left * 15.0f);
			break;
		case 1:
			newButt.transform.Translate (new Vector3 (0.0f, -1.5f, 0.45f));
			break;
		case 5:
			newButt.transform.Translate (new Vector3 (0.0f, -2.0f, 0.35f));
			break;
		case 9:
			newButt.transform.Translate (new Vector3 (0.0f, 1.0f, 0.45f));
			newButt.transform.Rotate (-Vector3.left * 15.0f);
			break;
		}
		// Level 3 hangs the butt on the FrogBody child of the target's Frog child, so it follows
		// that part rather than the root.
		if (_PlayerStats.levelPlaying != 3)
		newButt.transform.parent = newTarget.transform;
		else newButt.transform.parent = newTarget.transform.Find ("Frog").Find ("FrogBody");
	}
	
	void CreateBase () {
		// The -0.5 and +0.5 z offsets cancel, so the base sits exactly at the spawn point; it
		// reuses the newButt field.
		newButt = Instantiate (targetBase, spawnPoints[nextPoint].transform.position - Vector3.forward * 0.5f, Quaternion.identity) as GameObject;
		newButt.transform.Translate (new Vector3 (0.0f, 0.0f, 0.5f));
		newButt.transform.parent = newTarget.transform;
	}
	
	void OpenTrapDoor () {
		newOpener = Instantiate (opener, spawnPoints[nextPoint].transform.position, Quaternion.identity) as GameObject;
		// Integer Random.Range excludes its maximum, so the sideways force runs from -20 to 19 and
		// the upward force from 700 to 1099; the opener is removed after 2 seconds.
		newOpener.rigidbody.AddForce (new Vector3 (Random.Range (-20, 20), Random.Range (700, 1100), Random.Range (-20, 20)));
		Destroy (newOpener, 2.0f);
	}
	
	void UpdateStats () {
		// Percentage for this round; 15 hits from 20 shots gives 75.
		accuracy = hits / shots * 100.0f;
		
		if (score > _PlayerStats.highScore[_PlayerStats.levelPlaying]) {
			newHigh = true;
			_PlayerStats.highScore[_PlayerStats.levelPlaying] = score;
		}
		_PlayerStats.shotsFired += shots;
		_PlayerStats.shotsHit += hits;
		_PlayerStats.targetsDestroyed += kills;
		_PlayerStats.bullsHit += bull;
		_PlayerStats.timePlayed += timePlayed;
		// Lifetime accuracy is recomputed from the running totals rather than averaged over
		// rounds.
		_PlayerStats.accuracy = _PlayerStats.shotsHit / _PlayerStats.shotsFired * 100.0f;
		_PlayerStats.hasPlayed[_PlayerStats.levelPlaying] = 1;
		if (longestChain > _PlayerStats.longestChain)
			_PlayerStats.longestChain = longestChain;
		
		_PlayerStats.Save();
	}
	
	void OnGUI () {
		// Lays everything out on a 480 by 320 virtual screen scaled to the real one.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 480.0f, Screen.height / 320.0f, 1.0f));
		GUI.color = new Color (1.0f, 1.0f, 1.0f, LoadNextScene.textAlpha);
		showScore = score.ToString ();
		// Pads the score to six digits, so 1234 becomes 001234.
		while (showScore.Length < 6)
			showScore = "0" + showScore;
		// Each row's label and value appear once GUITimer passes that row's threshold, in step
		// with the clicks played in Update.
		if (gameOver) {
			if (GUITimer > 1.0f)
				GUI.Label (new Rect (0.0f, 10.0f, 480.0f, 40.0f), "NIVEL ACABADO", midGUI);
			if (GUITimer > 2.0f)
				GUI.Label (new Rect (100.0f, 60.0f, 200.0f, 40.0f), "Acertados", leftGUI);
			if (GUITimer > 3.0f)
				GUI.Label (new Rect (100.0f, 90.0f, 200.0f, 40.0f), "Centro Diana", leftGUI);
			if (GUITimer > 4.0f)
				GUI.Label (new Rect (100.0f, 120.0f, 200.0f, 40.0f), "Encadenados", leftGUI);
			if (GUITimer > 5.0f)
				GUI.Label (new Rect (100.0f, 150.0f, 200.0f, 40.0f), "Acierto", leftGUI);
			if (GUITimer > 6.0f)
				GUI.Label (new Rect (100.0f, 180.0f, 200.0f, 40.0f), "Puntuacion final", leftGUI);
			if (GUITimer > 2.0f)
				GUI.Label (new Rect (180.0f, 60.0f, 200.0f, 40.0f), kills.ToString(), rightGUI);
			if (GUITimer > 3.0f)
				GUI.Label (new Rect (180.0f, 90.0f, 200.0f, 40.0f), bull.ToString(), rightGUI);
			if (GUITimer > 4.0f)
				GUI.Label (new Rect (180.0f, 120.0f, 200.0f, 40.0f), longestChain.ToString(), rightGUI);
			if (GUITimer > 5.0f) {
				// Equal hits and shots are handled apart: a perfect round shows 100% and a round
				// without shots shows 0%.
				if (hits == shots) {
					if (shots > 0.0f)
						GUI.Label (new Rect (180.0f, 150.0f, 200.0f, 40.0f), "100%", rightGUI);
					else GUI.Label (new Rect (180.0f, 150.0f, 200.0f, 40.0f), "0%", rightGUI);
				} else {
					// The percentage is cut from the number's text, so 75.3 shows 75 and 7.5 shows
					// 7.
					if (accuracy >= 10.0f)
						GUI.Label (new Rect (180.0f, 150.0f, 200.0f, 40.0f), accuracy.ToString().Substring(0, 2) + "%", rightGUI);
					else GUI.Label (new Rect (180.0f, 150.0f, 200.0f, 40.0f), accuracy.ToString().Substring(0, 1) + "%", rightGUI);
				}
			}
			if (GUITimer > 6.0f) {
				// The final score is tinted by medal threshold: yellow above gold, grey above
				// silver, brown otherwise; the line after this block restores white.
				if (score > _PlayerStats.goldScore)
					GUI.color = new Color (1.0f, 1.0f, 0.0f, LoadNextScene.textAlpha);
				else if (score > _PlayerStats.silverScore)
					GUI.color = new Color (0.4f, 0.4f, 0.4f, LoadNextScene.textAlpha);
				else GUI.color = new Color (0.6f, 0.4f, 0.2f, LoadNextScene.textAlpha);
				GUI.Label (new Rect (180.0f, 180.0f, 200.0f, 40.0f), showScore, rightGUI);
			}
			GUI.color = new Color (1.0f, 1.0f, 1.0f, LoadNextScene.textAlpha);
			if (GUITimer > 7.0f) {
				if (newHigh)
					GUI.Label (new Rect (0.0f, 230.0f, 480.0f, 40.0f), "Nuevo Record!", midGUI);
				else GUI.Label (new Rect (0.0f, 230.0f, 480.0f, 40.0f), "Juega otra vez para batir tu record", midGUI);
			}
			if (GUITimer >= 8.0f) {
				// The loading check stops a second click from starting another load; INTENTAR
				// reloads LoadNextScene.nextScene instead of the level select.
				if (GUI.Button (new Rect (150.0f, 280.0f, 80.0f, 40.0f), "OK", leftGUI) && !LoadNextScene.loading) {
					LoadNextScene.Load("LevelSelect");
					audio.PlayOneShot (menuSound);
				}
				if (GUI.Button (new Rect (270.0f, 280.0f, 80.0f, 40.0f), "INTENTAR", rightGUI) && !LoadNextScene.loading) {
					LoadNextScene.Load(LoadNextScene.nextScene);
					audio.PlayOneShot (menuSound);
				}
			}
		} else {
			GUI.Label(new Rect (0.0f, 10.0f, 480.0f, 40.0f), showScore, midGUI);
			// While shootDelay is positive, the reload notice shows under the score.
			if (shootDelay > 0.0f)
				GUI.Label(new Rect (0.0f, 40.0f, 480.0f, 40.0f), ": Recargando :", midGUI);
		}
	}
}
