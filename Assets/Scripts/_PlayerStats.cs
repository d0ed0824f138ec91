using UnityEngine;

/// <summary>
/// The player's progress, bow upgrades and lifetime stats, kept in PlayerPrefs.
/// </summary>
public static class _PlayerStats {
	
	// The stage being played, Level01 being 0. Set by the level select and not stored.
	public static int levelPlaying;
	
	// One entry per stage; hasPlayed is 0 or 1.
	public static int[] highScore=new int[10];
	public static int[] hasPlayed=new int[10];
	
	// A best score strictly above these earns the gold or the silver medal.
	public static int goldScore=1000;
	public static int silverScore=500;
	
	public static int arrowLevel;
	public static int upgraded;
	public static float bowPower=1;
	public static float bowSpeed=1;
	
	public static int gamesPlayed;
	public static int targetsDestroyed;
	public static int bullsHit;
	public static float shotsFired;
	public static float shotsHit;
	public static float timePlayed;
	public static float accuracy;
	public static float longestChain;
	
	/// <summary>
	/// Reads every stored field; a missing key gives its default.
	/// </summary>
	public static void Load () {
		for(int i=0;i<highScore.Length;i++){
			highScore[i]=PlayerPrefs.GetInt("highScore"+i,0);
			hasPlayed[i]=PlayerPrefs.GetInt("hasPlayed"+i,0);
		}
		arrowLevel=PlayerPrefs.GetInt("arrowLevel",0);
		upgraded=PlayerPrefs.GetInt("upgraded",0);
		bowPower=PlayerPrefs.GetFloat("bowPower",1);
		bowSpeed=PlayerPrefs.GetFloat("bowSpeed",1);
		gamesPlayed=PlayerPrefs.GetInt("gamesPlayed",0);
		targetsDestroyed=PlayerPrefs.GetInt("targetsDestroyed",0);
		bullsHit=PlayerPrefs.GetInt("bullsHit",0);
		shotsFired=PlayerPrefs.GetFloat("shotsFired",0);
		shotsHit=PlayerPrefs.GetFloat("shotsHit",0);
		timePlayed=PlayerPrefs.GetFloat("timePlayed",0);
		accuracy=PlayerPrefs.GetFloat("accuracy",0);
		longestChain=PlayerPrefs.GetFloat("longestChain",0);
	}
	
	public static void Save () {
		for(int i=0;i<highScore.Length;i++){
			PlayerPrefs.SetInt("highScore"+i,highScore[i]);
			PlayerPrefs.SetInt("hasPlayed"+i,hasPlayed[i]);
		}
		PlayerPrefs.SetInt("arrowLevel",arrowLevel);
		PlayerPrefs.SetInt("upgraded",upgraded);
		PlayerPrefs.SetFloat("bowPower",bowPower);
		PlayerPrefs.SetFloat("bowSpeed",bowSpeed);
		PlayerPrefs.SetInt("gamesPlayed",gamesPlayed);
		PlayerPrefs.SetInt("targetsDestroyed",targetsDestroyed);
		PlayerPrefs.SetInt("bullsHit",bullsHit);
		PlayerPrefs.SetFloat("shotsFired",shotsFired);
		PlayerPrefs.SetFloat("shotsHit",shotsHit);
		PlayerPrefs.SetFloat("timePlayed",timePlayed);
		PlayerPrefs.SetFloat("accuracy",accuracy);
		PlayerPrefs.SetFloat("longestChain",longestChain);
		PlayerPrefs.Save();
	}
}
