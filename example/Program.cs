/*
 * Drives one session through the Game helpers, from the title through a Level01 run, its results
 * and the stats screen to the Android back key, printing what the GUI drew and each level load.
 * Every click comes after the frames that built its target object, since Game.Find returns null
 * for an object not yet made.
 */
using System;
using UnityEngine;

/// <summary>
/// One session, as a player would have it, printing what the GUI drew and each level load.
/// </summary>
public static class Program {
	
	public static void Main () {
		// A fixed seed gives the same random numbers, and so the same printed output, on every
		// run.
		UnityEngine.Random.InitState(7);
		
		Game.Load("Title");
		Game.Run(2.5f);
		Print("Title, then a click on OK");
		Game.Click(Game.Find("OK").transform.position);
		Loaded(Game.RunUntilLoaded("LevelSelect"));
		Game.Run(2.5f);
		Print("the level select, then a click on Level01");
		Game.Click(Game.Find("Level01").transform.position);
		Loaded(Game.RunUntilLoaded("Level01"));
		
		Console.WriteLine("Level01 is played: three hits, then misses in the water, on the ground and in the sky");
		for(int hits=0;hits<3;){
			Game.Run(Game.step);
			GameObject bull=Game.Find("Bull");
			// The loop ends only after three such shots, so it never ends if no bull rises above
			// 0.5.
			if(bull && bull.transform.position.y>0.5f && SpawnTargets.shootDelay<=0){
				Game.Shoot(bull.transform.position);
				hits++;
				Console.WriteLine("  hit: "+string.Join(", ",Game.Labels())+", kills "+SpawnTargets.kills+", chain "+SpawnTargets.chain);
			}
		}
		// (-1,0,-2) lies on top of the Water box, (-8,0,15) on the Ground box and (0,30,40) on the
		// DeleteAll wall, as Scenes builds them.
		Vector3[] misses={ new Vector3(-1,0,-2), new Vector3(-8,0,15), new Vector3(0,30,40) };
		foreach(Vector3 miss in misses){
			Game.Run(1);
			Game.Shoot(miss);
			Console.WriteLine("  miss: "+string.Join(", ",Game.Messages())+", lives "+SpawnTargets.lives);
		}
		Game.Run(10);
		Print("the results, then a click on OK");
		Game.ClickButton("OK");
		Loaded(Game.RunUntilLoaded("LevelSelect"));
		Game.Run(2.5f);
		Print("the level select again, then a click on BackToTitle");
		Console.WriteLine("  saved best score of Level01: "+_PlayerStats.highScore[0]);
		Game.Click(Game.Find("BackToTitle").transform.position);
		Loaded(Game.RunUntilLoaded("Title"));
		
		Game.Load("Stats");
		Game.Run(2.5f);
		Print("the stats screen");
		
		Game.Load("Title");
		Application.platform=RuntimePlatform.Android;
		Input.PressKey(KeyCode.Escape);
		Engine.Frame(Game.step);
		Console.WriteLine("the back key on Android: "+(Application.quitCalled ? "quits" : "does nothing"));
	}
	
	static void Loaded (bool loaded) {
		Console.WriteLine("loaded: "+(loaded ? Application.loadedLevelName : "nothing"));
	}
	
	static void Print (string title) {
		Console.WriteLine(Application.loadedLevelName+": "+title);
		foreach(GUI.Drawn d in GUI.drawn){
			Console.WriteLine("  "+d);
		}
	}
}
