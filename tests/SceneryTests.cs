/*
 * Checks the stats screen's labels built from saved totals, and the level's moving scenery over
 * stepped time: water scroll and ripples, drifting debris, falling leaves and the volume that
 * removes whatever enters it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The stats screen and the level's scenery, in the example's scenes.
public class SceneryTests {
	
	[Fact]
	public void TheStatsScreenShowsTheSavedLifetimeFiguresWithAccuracyAndTimeCut () {
		PlayerPrefs.DeleteAll();
		_PlayerStats.Load();
		_PlayerStats.gamesPlayed=3;
		_PlayerStats.targetsDestroyed=12;
		_PlayerStats.bullsHit=4;
		_PlayerStats.longestChain=5;
		_PlayerStats.shotsFired=30;
		_PlayerStats.shotsHit=20;
		_PlayerStats.accuracy=66.9f;
		_PlayerStats.timePlayed=125.8f;
		_PlayerStats.Save();
		// Zeroed after saving, so a shown 3 proves the screen reads the saved value.
		_PlayerStats.gamesPlayed=0;
		Game.Load("Stats");
		Game.Run(2.5f);
		// Worked figures: misses are 30 − 20 = 10, 66.9 shows as 66% and 125.8 as 125s, so both
		// are cut rather than rounded.
		Assert.Equal(new[]{ "ESTADISTICAS", "Partidas Jugadas", "Dianas Acertadas", "Centro Diana", "Encadenados", "3", "12", "4", "5",
			"Tiros", "Fallados", "Precision", "Tiempo jugado", "30", "10", "66%", "125s", "IR AL MENU" },Game.Labels());
	}
	
	[Fact]
	public void WaterScrollsAndARippleGrowsAndFadesForOneSecondThenGoes () {
		LevelTests.Level(0);
		Game.Run(2.1f);
		Material water=Game.Find("Water").renderer.material;
		float offset=water.mainTextureOffset.x;
		Game.Shoot(new Vector3(-1,0,-2));
		Ripple ripple=Object.FindObjectsOfType<Ripple>().Single();
		Game.Run(0.5f);
		// The water's x offset falls by 0.1 per second; the expected time is the 0.5 s run plus
		// three frames.
		Assert.Equal(offset-0.1f*(0.5f+3*Game.step),water.mainTextureOffset.x,3);
		Assert.InRange(ripple.transform.localScale.x,1.2f,1.5f);
		Assert.InRange(ripple.renderer.material.GetColor("_Color").a,0.4f,0.5f);
		Game.Run(0.55f);
		// By 1.05 s after the shot the ripple is destroyed.
		Assert.False(ripple);
	}
	
	[Fact]
	public void DebrisComesAtOnceThenEveryThirtyToSixtySecondsAndDriftsRightUntilPastFifteen () {
		LevelTests.Level(0);
		Game.Run(Game.step);
		MoveDebris first=Object.FindObjectsOfType<MoveDebris>().Single();
		Game.Run(29.8f);
		Assert.Single(Object.FindObjectsOfType<MoveDebris>());
		// After about 29.8 s the first debris has drifted only to between -0.2 and 0.
		Assert.InRange(first.transform.position.x,-0.2f,0);
		// By 60.1 s a second piece has come and the first is gone.
		Game.Run(30.3f);
		Assert.Contains(Object.FindObjectsOfType<MoveDebris>(),d => d!=first);
		Assert.False(first);
	}
	
	[Fact]
	public void ALeafFallsFromAboveAtOnceThenEveryThreeToFifteenSeconds () {
		LevelTests.Level(0);
		Game.Run(Game.step);
		Leaf first=Object.FindObjectsOfType<Leaf>().Single();
		Assert.InRange(first.transform.position.y,8,12);
		Game.Run(2.9f);
		Assert.Single(Object.FindObjectsOfType<Leaf>());
		Game.Run(12.1f);
		Assert.True(Object.FindObjectsOfType<Leaf>().Length>1);
	}
	
	[Fact]
	public void WhateverEntersTheFarVolumeIsRemoved () {
		LevelTests.Level(0);
		Game.Run(Game.step);
		GameObject stray=new GameObject("Stray");
		// Delivers the trigger message directly with a fresh object's collider; the removal shows
		// one step later.
		Game.Find("DeleteAll").SendMessage("OnTriggerEnter",stray.AddComponent<Collider>());
		Game.Run(Game.step);
		Assert.False(stray);
	}
}
