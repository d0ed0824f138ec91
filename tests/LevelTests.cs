/*
 * Plays whole levels through Game and checks the static counters on SpawnTargets and _PlayerStats,
 * plus the drawn labels and messages, after clicks, touches and shots. Level clears saved prefs
 * and loads a stage by its zero-based index, RisenBull steps time until a still target's bull's
 * eye is up, and Arrows collects every arrow in the scene. Each test loads a scene first and then
 * reads the counters as that load leaves them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Shooting, arrow contacts and a round, played in the example's level scenes.
public class LevelTests {
	
	/// <summary>
	/// The scene name is built from the one-based number, so stage 0 loads Level01 and stage 9
	/// loads Level10; levelPlaying is set before the load.
	/// </summary>
	public static void Level (int stage) {
		PlayerPrefs.DeleteAll();
		_PlayerStats.levelPlaying=stage;
		Game.Load("Level"+(stage+1).ToString("00"));
	}
	
	// The bull's eye of the first still target, once it has risen.
	static GameObject RisenBull () {
		// Steps at most 200 frames until a Bull object exists at y 1.4 or higher; if the cap is
		// reached first, the bull returned may be lower or null.
		for(int i=0;i<200 && (!Game.Find("Bull") || Game.Find("Bull").transform.position.y<1.4f);i++){
			Game.Run(Game.step);
		}
		return Game.Find("Bull");
	}
	
	static ArrowSpin[] Arrows () { return Object.FindObjectsOfType<ArrowSpin>(); }
	
	[Fact]
	public void AClickOrNewTouchOnTheGridFiresOneArrowUnlessReloadingOrOffTheGrid () {
		Level(0);
		Game.Run(2.1f);
		_PlayerStats.upgraded=1;
		Vector3 click=new Vector3(300,200,0);
		Input.Click(click);
		Game.Run(Game.step);
		// Single fails unless exactly one arrow exists, so this also checks the click fired no
		// more than one.
		ArrowSpin arrow=Arrows().Single();
		Assert.Equal(1,SpawnTargets.shots);
		Assert.Contains(": Recargando :",Game.Labels());
		// The exact aim flies at the grid point shifted sideways by 30% of its x.
		Vector3 point=Game.Find("Grid").GetComponent<ShootAtGrid>().newPosition;
		// Worked example: a grid point at x 2 is aimed at x 2.6, with the direction taken from
		// (0,1,-10).
		Vector3 aim=(point+Vector3.right*(point.x*0.3f)-new Vector3(0,1,-10)).normalized;
		Assert.True(Vector3.Distance(aim,arrow.rigidbody.velocity.normalized)<0.001f);
		// The speed must be 500 to two decimal places, whatever the direction.
		Assert.Equal(500,arrow.rigidbody.velocity.magnitude,2);
		
		// A second click inside the reload time must not add an arrow.
		Input.Click(click);
		Game.Run(Game.step);
		Assert.Single(Arrows());
		// One more second is enough for the reload label to clear.
		Game.Run(1);
		Assert.DoesNotContain(": Recargando :",Game.Labels());
		// Only a touch in its Began phase fires; a Moved touch at the same spot does not.
		Input.SetTouches(new Touch{ phase=TouchPhase.Moved, position=new Vector2(300,200) });
		Game.Run(Game.step);
		Assert.Single(Arrows());
		Input.SetTouches(new Touch{ phase=TouchPhase.Began, position=new Vector2(300,200) });
		Game.Run(Game.step);
		Assert.Equal(2,Arrows().Length);
		
		Game.Run(1.1f);
		Game.Find("Grid").transform.localScale=new Vector3(1,1,0.1f);
		// With the reload over, a click near the screen corner misses the grid and must still fire
		// nothing.
		Input.Click(new Vector3(10,10,0));
		Game.Run(Game.step);
		Assert.Equal(2,Arrows().Length);
	}
	
	[Fact]
	public void ABullsEyeScoresFiftyTimesTheChainAfterTheKillAndALaterHitTenTimesWithoutASecondKill () {
		Level(0);
		GameObject bull=RisenBull();
		// Worked numbers: the kill makes the chain 1, so the bull's eye gives 50 × 1 = 50, and the
		// game speed becomes 1.2.
		Game.Shoot(bull.transform.position);
		Assert.Equal(50,SpawnTargets.score);
		Assert.Equal(1,SpawnTargets.kills);
		Assert.Equal(1,SpawnTargets.bull);
		Assert.Equal(1.2f,SpawnTargets.gameSpeed,3);
		Assert.Equal(new[]{ "Bull's Eye!" },Game.Messages());
		// The arrow ends up under the bull's parent, so it moves with the target.
		Assert.Equal(bull.transform.parent,Arrows()[0].transform.parent);
		
		Game.Run(1);
		// A hit 0.35 right of the target's centre misses the bull's eye and adds 10 × chain 1,
		// giving 60, with no second kill.
		Game.Shoot(Game.Find("Target").transform.position+new Vector3(0.35f,0,0));
		Assert.Equal(60,SpawnTargets.score);
		Assert.Equal(2,SpawnTargets.hits);
		Assert.Equal(1,SpawnTargets.kills);
		Assert.Equal(1,SpawnTargets.chain);
		Assert.Contains("Hit!",Game.Messages());
	}
	
	[Theory]
	[InlineData(-1,0,-2)]
	[InlineData(-8,0,15)]
	[InlineData(0,30,40)]
	public void WaterGroundAndTheFarVolumeCostOneLifePerArrowBreakTheChainAndShowMissed (float x, float y, float z) {
		Level(0);
		Game.Run(2.1f);
		// The chain is raised to 2 first so that the reset to 0 shows.
		SpawnTargets.chain=2;
		Game.Shoot(new Vector3(x,y,z));
		Assert.Equal(2,SpawnTargets.lives);
		Assert.Equal(0,SpawnTargets.chain);
		Assert.Equal(new[]{ "Missed!" },Game.Messages());
	}
	
	[Fact]
	public void FoliageCostsNothingAndTheArrowGoesOn () {
		Level(0);
		Game.Run(0.5f);
		Game.Shoot(Game.Find("Foliage").transform.position);
		ArrowSpin arrow=Arrows().Single();
		Assert.Equal(3,SpawnTargets.lives);
		Assert.Equal(0,SpawnTargets.hits);
		// No parent and a live rigidbody mean the arrow neither stuck nor stopped.
		Assert.Null(arrow.transform.parent);
		Assert.True(arrow.rigidbody);
		Assert.Equal("foliage",arrow.audio.played.Single().name);
	}
	
	[Fact]
	public void BalloonsAndApplesDieAtOneHitAndTheAppleRidesTheArrow () {
		Level(2);
		Game.Run(3);
		TargetMove balloon=Object.FindObjectsOfType<TargetMove>()[0];
		Game.Shoot(balloon.transform.position);
		// Assert.False on the GameObject uses its implicit bool, which is false once the object is
		// destroyed.
		Assert.False(balloon.gameObject);
		Assert.Equal(1,SpawnTargets.kills);
		// The arrow flew on into the ground, which costs and scores nothing more.
		Assert.Equal("Ground",Arrows()[0].transform.parent.gameObject.name);
		Assert.Equal(10,SpawnTargets.score);
		Assert.Equal(3,SpawnTargets.lives);
		
		Level(4);
		Game.Run(2.1f);
		TargetMove apple=Object.FindObjectsOfType<TargetMove>()[0];
		// Steps until the apple has dropped to y 1 or lower before shooting it.
		while(apple.transform.position.y>1){
			Game.Run(Game.step);
		}
		Game.Shoot(apple.transform.position);
		// The apple is reparented to the arrow, and its TargetMove and collider are destroyed
		// while its object stays.
		Assert.Equal(Arrows()[0].transform,apple.transform.parent);
		Assert.False(apple);
		Assert.False(apple.gameObject.collider);
		Assert.Equal(1,SpawnTargets.kills);
		Assert.Equal(3,SpawnTargets.lives);
	}
	
	[Fact]
	public void AMessageRisesAndFadesThenGoes () {
		Level(0);
		Game.Run(0.5f);
		Game.Shoot(Game.Find("Water").transform.position);
		GUI.Drawn first=GUI.drawn.Single(d => d.text=="Missed!");
		Game.Run(0.2f);
		GUI.Drawn later=GUI.drawn.Single(d => d.text=="Missed!");
		// A smaller rect y and alpha after 0.2 s show the text moving up the screen and fading.
		Assert.True(later.rect.y<first.rect.y);
		Assert.True(later.color.a<first.color.a);
		Game.Run(0.6f);
		Assert.Empty(Game.Messages());
	}
	
	static void Miss () {
		// Waits one second so the reload is over, then shoots a point that costs a life.
		Game.Run(1);
		Game.Shoot(new Vector3(-1,0,-2));
	}
	
	[Fact]
	public void ARoundSpawnsAtFreePointsEndsAfterThreeMissesShowsTheResultsAndSavesTheStats () {
		PlayerPrefs.DeleteAll();
		Game.Load("LevelSelect");
		Game.Run(2.5f);
		Game.Click(Game.Find("Level01").transform.position);
		Assert.True(Game.RunUntilLoaded("Level01"));
		Game.Run(1.9f);
		Assert.Empty(Object.FindObjectsOfType<TargetMove>());
		// Marking spawn points 0 and 1 taken forces the next target onto point 2.
		SpawnTargets.occupied[0]=SpawnTargets.occupied[1]=true;
		Game.Run(1);
		Assert.Equal(2,Object.FindObjectsOfType<TargetMove>().Single().thisPoint);
		Game.Shoot(RisenBull().transform.position);
		
		Miss();
		// Sorted by index; after one miss out of three lives, heart 2 is empty and heart 1 still
		// full.
		Heart[] hearts=Object.FindObjectsOfType<Heart>().OrderBy(h => h.index).ToArray();
		Assert.Equal("fullHeart",hearts[1].renderer.material.name);
		Assert.Equal("emptyHeart",hearts[2].renderer.material.name);
		Assert.False(hearts[2].effect.activeSelf);
		Miss();
		Miss();
		// One more step lets the third miss end the round.
		Game.Run(Game.step);
		Assert.True(SpawnTargets.gameOver);
		Assert.False(Game.Find("Hearts").activeSelf);
		Game.ShootScreen(new Vector3(240,160,0));
		// Worked count: the bull plus three misses make 4, so the shot after game over is not
		// counted.
		Assert.Equal(4,SpawnTargets.shots);
		
		Game.Run(2.2f);
		Assert.Contains("Acertados",Game.Labels());
		// After 2.2 s only part of the results is shown; the rest follows by 7.2 s.
		Assert.DoesNotContain("Centro Diana",Game.Labels());
		Game.Run(5);
		// Accuracy 25% is 1 hit out of 4 shots, and the score is padded to six digits.
		Assert.Equal(new[]{ "NIVEL ACABADO", "Acertados", "Centro Diana", "Encadenados", "Acierto", "Puntuacion final",
			"1", "1", "1", "25%", "000050", "Nuevo Record!", "OK", "INTENTAR" },Game.Labels());
		_PlayerStats.Load();
		Assert.Equal(new object[]{ 1, 4f, 1f, 1, 1, 25f, 1f, 1, 50 },new object[]{ _PlayerStats.gamesPlayed, _PlayerStats.shotsFired,
			_PlayerStats.shotsHit, _PlayerStats.targetsDestroyed, _PlayerStats.bullsHit, _PlayerStats.accuracy, _PlayerStats.longestChain,
			_PlayerStats.hasPlayed[0], _PlayerStats.highScore[0] });
		Assert.Equal(SpawnTargets.timePlayed,_PlayerStats.timePlayed);
		
		// A second round that ties the best is no record, and accuracy comes from the running totals.
		Game.ClickButton("INTENTAR");
		Assert.True(Game.RunUntilLoaded("Level01"));
		Game.Shoot(RisenBull().transform.position);
		Game.Run(1);
		Game.Shoot(Game.Find("Foliage").transform.position);
		Miss();
		Miss();
		Miss();
		Game.Run(8);
		Assert.Contains("Juega otra vez para batir tu record",Game.Labels());
		// 50 only ties the saved best, so the high score stays and the no-record label is shown.
		Assert.Equal(50,_PlayerStats.highScore[0]);
		Assert.Equal(2,_PlayerStats.gamesPlayed);
		// Worked totals: round two fires 5 shots (bull, foliage, three misses) with 1 hit, so 2
		// hits over 9 shots give 200/9 ≈ 22.2%.
		Assert.Equal(200f/9,_PlayerStats.accuracy,3);
		Game.ClickButton("OK");
		Assert.True(Game.RunUntilLoaded("LevelSelect"));
	}
}
