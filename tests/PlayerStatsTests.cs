/*
 * Checks that _PlayerStats round-trips its fields through PlayerPrefs and that an empty store
 * gives default values.
 */
using UnityEngine;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization=true)]

public class PlayerStatsTests {
	
	[Fact]
	public void SaveThenLoadGivesBackTheFieldsAndLoadWithoutKeysGivesDefaults () {
		PlayerPrefs.DeleteAll();
		_PlayerStats.Load();
		Assert.Equal(1,_PlayerStats.bowPower);
		Assert.Equal(1,_PlayerStats.bowSpeed);
		Assert.Equal(0,_PlayerStats.highScore[9]);
		
		_PlayerStats.highScore[3]=1234;
		_PlayerStats.hasPlayed[3]=1;
		_PlayerStats.bowSpeed=2.5f;
		_PlayerStats.gamesPlayed=4;
		_PlayerStats.longestChain=7;
		_PlayerStats.Save();
		// Fields are changed after saving so that only Load can bring the saved values back;
		// levelPlaying is set to 6 to show Load leaves it as is.
		_PlayerStats.highScore[3]=0;
		_PlayerStats.hasPlayed[3]=0;
		_PlayerStats.bowSpeed=1;
		_PlayerStats.gamesPlayed=0;
		_PlayerStats.longestChain=0;
		_PlayerStats.levelPlaying=6;
		_PlayerStats.Load();
		
		Assert.Equal(1234,_PlayerStats.highScore[3]);
		Assert.Equal(1,_PlayerStats.hasPlayed[3]);
		Assert.Equal(2.5f,_PlayerStats.bowSpeed);
		Assert.Equal(4,_PlayerStats.gamesPlayed);
		Assert.Equal(7,_PlayerStats.longestChain);
		Assert.Equal(6,_PlayerStats.levelPlaying);
		// Clears the store again so no saved value reaches later tests.
		PlayerPrefs.DeleteAll();
	}
}
