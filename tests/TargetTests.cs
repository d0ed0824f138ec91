/*
 * Runs each target kind in the stage that spawns it, either left alone until it leaves or hit
 * straight away, and checks its path, sounds and the freeing of its spawn point. FirstTarget loads
 * a stage and waits until exactly one target is out.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each target kind in its stage of the example, left alone or shot.
public class TargetTests {
	
	static TargetMove FirstTarget (int stage) {
		LevelTests.Level(stage);
		Game.Run(2.1f);
		return Object.FindObjectsOfType<TargetMove>().Single();
	}
	
	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	[InlineData(5)]
	[InlineData(8)]
	[InlineData(9)]
	public void EachKindComesInThenLeavesAndFreesItsSpawnPoint (int stage) {
		TargetMove target=FirstTarget(stage);
		GameObject body=target.gameObject;
		AudioSource voice=body.audio;
		Transform frog=body.transform.Find("Frog");
		int point=target.thisPoint;
		Vector3 start=body.transform.position;
		float low=start.y, high=start.y, scale=0;
		// Steps up to 1400 frames while the target component lives, recording the lowest and
		// highest y and the largest y scale.
		for(int i=0;i<1400 && target;i++){
			Game.Run(Game.step);
			low=System.Math.Min(low,body.transform.position.y);
			high=System.Math.Max(high,body.transform.position.y);
			scale=System.Math.Max(scale,body.transform.localScale.y);
		}
		Assert.False(target);
		Assert.False(SpawnTargets.occupied[point]);
		string[] sounds=voice.played.Select(c => c.name).ToArray();
		switch(target.type){
		case TargetMove.TargetType.still:
			// A still target tops out between y 0.98 and 1.03 over its whole stay.
			Assert.InRange(high,0.98f,1.03f);
			break;
		case TargetMove.TargetType.fish:
			Assert.Equal(new[]{ "splash", "splash" },sounds);
			break;
		case TargetMove.TargetType.balloon:
			Assert.True(high>20);
			break;
		case TargetMove.TargetType.inflate:
			Assert.True(high>20);
			Assert.Equal(1,scale,2);
			break;
		case TargetMove.TargetType.frog:
			Assert.True(high>0 && low<=-2);
			Assert.Equal(new[]{ "splash", "croak", "splash" },sounds);
			Assert.Equal(new[]{ "Jump", "Jump" },frog.animation.played);
			break;
		// An apple loses only its script and collider, so its object lives on and drifts past x
		// 15.
		case TargetMove.TargetType.apple:
			Assert.True(body);
			Assert.InRange(low,-0.25f,-0.2f);
			Assert.True(body.transform.position.x>15);
			Assert.False(body.collider);
			break;
		case TargetMove.TargetType.sack:
			Assert.InRange(low,4.4f,4.5f);
			Assert.True(high>10);
			break;
		case TargetMove.TargetType.floating:
			Assert.True(body.transform.position.x>15);
			break;
		}
	}
	
	[Theory]
	[InlineData(0)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	public void AKindShotToLifeZeroLeavesAtOnce (int stage) {
		TargetMove target=FirstTarget(stage);
		Game.Run(0.5f);
		// A click at (240,160) fires one arrow, which is then made to hit directly instead of
		// flying.
		Input.Click(new Vector3(240,160,0));
		Game.Run(Game.step);
		ArrowSpin arrow=Object.FindObjectsOfType<ArrowSpin>().Single();
		Game.Run(Game.step);
		// Uses the target's own collider, or else the first collider tagged Bull for a target
		// without one.
		Collider hit=target.GetComponent<Collider>() ?? Object.FindObjectsOfType<Collider>().First(c => c.tag=="Bull");
		float patience=target.patience;
		arrow.SendMessage("OnTriggerEnter",hit);
		
		// A frog keeps a tenth of its patience; every other kind here drops to 0.
		Assert.Equal(target.type==TargetMove.TargetType.frog ? patience*0.1f : 0,target.patience);
		Game.Run(Game.step);
		switch(target.type){
		case TargetMove.TargetType.balloon:
			Assert.False(target.gameObject);
			Assert.False(SpawnTargets.occupied[target.thisPoint]);
			break;
		case TargetMove.TargetType.apple:
			Assert.False(target);
			Assert.True(target.gameObject);
			Assert.False(target.gameObject.collider);
			break;
		default:
			Assert.True(target.wasDestroyed);
			break;
		}
	}
}
