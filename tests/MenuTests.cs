/*
 * Checks scene changes from the title, stats and level select screens and the platform-dependent
 * escape key, by clicking objects in loaded scenes and stepping time. Played writes a stage's
 * saved progress so the level select has something to show.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Scene changes, the level select and the back key, through the example's scenes.
public class MenuTests {
	
	/// <summary>
	/// Loads first so that saving keeps the other stored fields, then marks the stage played with
	/// the given best score.
	/// </summary>
	static void Played (int stage, int score) {
		_PlayerStats.Load();
		_PlayerStats.hasPlayed[stage]=1;
		_PlayerStats.highScore[stage]=score;
		_PlayerStats.Save();
	}
	
	[Fact]
	public void OkFadesToBlackForTwoSecondsThenLoadsTheLevelSelectAndIgnoresASecondClick () {
		Game.Load("Title");
		Game.Run(2.5f);
		AudioSource voice=Game.Find("OK").audio;
		Game.Click(Game.Find("OK").transform.position);
		Game.Run(1);
		// One second into the fade the volume sits near half, between 0.4 and 0.6.
		Assert.InRange(AudioListener.volume,0.4f,0.6f);
		// A second click during the fade must neither change the scene early nor play the voice
		// again.
		Game.Click(Game.Find("OK").transform.position);
		Game.Run(0.8f);
		Assert.Equal("Title",Application.loadedLevelName);
		Assert.Single(voice.played);
		
		Assert.True(Game.RunUntilLoaded("LevelSelect"));
		// The volume is 0 by the time the new scene is loaded.
		Assert.Equal(0,AudioListener.volume);
	}
	
	[Fact]
	public void BackToTitleLoadsTheTitleAfterTheFade () {
		Game.Load("Stats");
		Game.Run(2.5f);
		Game.Click(Game.Find("BackToTitle").transform.position);
		// At 1.9 s the fade is still running and the scene has not changed.
		Game.Run(1.9f);
		Assert.Equal("Stats",Application.loadedLevelName);
		Assert.True(Game.RunUntilLoaded("Title"));
	}
	
	[Fact]
	public void WithNothingPlayedOnlyLevel01IsOpenAndALockedStageCantBeClicked () {
		PlayerPrefs.DeleteAll();
		Game.Load("LevelSelect");
		Game.Run(2.5f);
		// The first two labels are skipped; Level01 shows ------ for no score and each of the nine
		// other stages shows Locked.
		Assert.Equal(new[]{ "------" }.Concat(Enumerable.Repeat("Locked",9)),Game.Labels().Skip(2));
		Assert.False(Game.Find("Level02").collider.enabled);
		Assert.Equal("locked",Game.Find("Level02").renderer.material.name);
		Assert.False(Game.Find("Level01").GetComponent<LevelSelectQuad>().medal.activeSelf);
		
		Game.Click(Game.Find("Level02").transform.position);
		Game.Run(3);
		Assert.Equal("LevelSelect",Application.loadedLevelName);
	}
	
	[Theory]
	[InlineData(1234,"gold",1,1,0)]
	[InlineData(1000,"silver",0.4f,0.4f,0.4f)]
	[InlineData(500,"bronze",0.6f,0.4f,0.2f)]
	public void APlayedStageShowsItsBestScoreInSixDigitsWithItsMedalAndOpensTheNext (int score, string medal, float r, float g, float b) {
		PlayerPrefs.DeleteAll();
		Played(0,score);
		Game.Load("LevelSelect");
		Game.Run(2.5f);
		// Label 2 is Level01's best score; its alpha is copied into the expected color so only the
		// medal tint counts, e.g. 1234 gives gold (1,1,0).
		GUI.Drawn label=GUI.drawn[2];
		Assert.Equal(score.ToString("000000"),label.text);
		Assert.Equal(new Color(r,g,b,label.color.a),label.color);
		Assert.Equal(medal,Game.Find("Level01").GetComponent<LevelSelectQuad>().medal.renderer.material.name);
		Assert.Equal("------",GUI.drawn[3].text);
		Assert.True(Game.Find("Level02").collider.enabled);
	}
	
	[Fact]
	public void AClickOnAnOpenStageSetsLevelPlayingAndLoadsItsScene () {
		PlayerPrefs.DeleteAll();
		Played(0,100);
		Game.Load("LevelSelect");
		Game.Run(2.5f);
		Game.Click(Game.Find("Level02").transform.position);
		// levelPlaying is zero-based and set on the click itself, so Level02 gives 1 before the
		// load.
		Assert.Equal(1,_PlayerStats.levelPlaying);
		Assert.True(Game.RunUntilLoaded("Level02"));
	}
	
	[Theory]
	[InlineData(RuntimePlatform.Android,true)]
	[InlineData(RuntimePlatform.LinuxPlayer,false)]
	public void EscapeQuitsOnAndroidOnly (RuntimePlatform platform, bool quits) {
		Game.Load("Title");
		Application.platform=platform;
		Application.quitCalled=false;
		Input.PressKey(KeyCode.Escape);
		Game.Run(Game.step);
		Assert.Equal(quits,Application.quitCalled);
		// The platform is static, so it is set back for the tests that follow.
		Application.platform=RuntimePlatform.LinuxPlayer;
	}
}
