/*
 * Builds each scene by hand when the engine asks for it. Game.Load sets Build as
 * Application.levelBuilder, and the stub Engine calls it at the end of a frame, after destroying
 * the old scene's root objects. Title, LevelSelect and Stats get a camera at the origin and a few
 * clickable quads. Any name starting with Level gets the full stage, and each built scene then
 * gets its fade quads; helpers make the cameras, quads, boxes, prefabs and clips with the names
 * and tags the game scripts search for.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the scenes that the scripts load, with just the objects, prefabs, tags and layers that
/// each script looks up. Art and sound are blank placeholders.
/// </summary>
public static class Scenes {
	
	// The target kind of each stage, Level01 being 0.
	public static readonly TargetMove.TargetType[] stageKinds={
		TargetMove.TargetType.still, TargetMove.TargetType.fish, TargetMove.TargetType.balloon,
		TargetMove.TargetType.frog, TargetMove.TargetType.apple, TargetMove.TargetType.sack,
		TargetMove.TargetType.still, TargetMove.TargetType.balloon, TargetMove.TargetType.inflate,
		TargetMove.TargetType.floating,
	};
	
	/// <summary>
	/// An unknown scene name returns before Fade, leaving an empty scene; every other branch ends
	/// at Fade.
	/// </summary>
	public static void Build (string scene) {
		if(scene=="Title"){
			Camera(Vector3.zero);
			Quad("OK",new Vector3(0,-1,5),new Vector3(2,1,0.1f)).AddComponent<OK>().menuSound=Clip("menu");
			new GameObject("Back").AddComponent<androidback>();
		} else if(scene=="LevelSelect"){
			Camera(Vector3.zero);
			LevelSelect select=new GameObject("LevelSelect").AddComponent<LevelSelect>();
			select.customGUI=new GUIStyle();
			select.music=new GameObject("Music"){ tag="Music" };
			Material[] medals={ new Material("gold"), new Material("silver"), new Material("bronze") };
			Material locked=new Material("locked");
			for(int i=0;i<10;i++){
				// Two rows of five at depth 8: i=0 gives Level01 at (-4,1.5), and i=7 gives
				// Level08 at (0,-1.5); the "00" format gives the name its two digits.
				GameObject quad=Quad("Level"+(i+1).ToString("00"),new Vector3(-4+2*(i%5),i<5 ? 1.5f : -1.5f,8),new Vector3(1.5f,1.5f,0.1f));
				LevelSelectQuad script=quad.AddComponent<LevelSelectQuad>();
				script.smallGUI=new GUIStyle();
				script.sound=Clip("select");
				script.medals=medals;
				script.locked=locked;
				// Each medal is an unclickable quad, parented to its level quad, half a unit up
				// and right and 0.1 nearer the camera.
				script.medal=Quad("Medal",quad.transform.position+new Vector3(0.5f,0.5f,-0.1f),Vector3.one*0.5f,false);
				script.medal.transform.parent=quad.transform;
			}
			BackToTitle();
		} else if(scene=="Stats"){
			Camera(Vector3.zero);
			StatsScreen stats=new GameObject("StatsScreen").AddComponent<StatsScreen>();
			stats.midGUI=stats.leftGUI=stats.rightGUI=new GUIStyle();
			BackToTitle();
		} else if(scene.StartsWith("Level")){
			Level();
		} else {
			return;
		}
		Fade();
	}
	
	static void Level () {
		// The stage kind comes from _PlayerStats.levelPlaying, not from the scene name, so
		// levelPlaying must be 0 to 9 or the array index throws.
		TargetMove.TargetType kind=stageKinds[_PlayerStats.levelPlaying];
		GameObject ripple=Prefab("Ripple",true);
		ripple.AddComponent<Ripple>();
		
		GameObject cam=Camera(new Vector3(0,2,-12));
		SpawnTargets main=cam.AddComponent<SpawnTargets>();
		main.midGUI=main.leftGUI=main.rightGUI=new GUIStyle();
		main.ambientLoops=new[]{ Loop("Ambient0"), Loop("Ambient1") };
		main.musicLoops=new[]{ Loop("Music0") };
		// One prefab per stageKinds entry, in order, so targets[i] has stage i's kind; still and
		// balloon each appear twice and get two separate prefabs.
		main.targets=stageKinds.Select(k => Target(k,ripple)).ToArray();
		main.targetButt=Butt();
		main.opener=Prefab("TrapDoor",true);
		main.opener.AddComponent<Rigidbody>();
		main.targetBase=Prefab("Base",true);
		main.impactSound=new[]{ Clip("impact") };
		main.popSound=new[]{ Clip("pop") };
		main.stickSound=new[]{ Clip("stick") };
		main.foliageSound=new[]{ Clip("foliage") };
		main.bounceSound=new[]{ Clip("bounce") };
		main.splashSound=new[]{ Clip("splash") };
		main.inflateSound=new[]{ Clip("inflate") };
		main.gameOverSound=Clip("gameOver");
		main.cheerSound=Clip("cheer");
		main.GUISound=Clip("GUI");
		main.menuSound=Clip("menu");
		
		// Spawn heights suit the kind: stills and frogs rise from below, apples fall, sacks come down.
		float y=kind switch {
			TargetMove.TargetType.still => -1,
			TargetMove.TargetType.frog => -0.5f,
			TargetMove.TargetType.fish => 0.5f,
			TargetMove.TargetType.apple => 3,
			TargetMove.TargetType.sack => 8,
			_ => 0,
		};
		// Three spawn points at x -3, 0 and 3, depth 5, at the height chosen above: a sack stage
		// puts them at y 8.
		for(int i=0;i<3;i++){
			new GameObject("SpawnPoint"){ tag="SpawnPoint" }.transform.position=new Vector3(-3+3*i,y,5);
		}
		
		// The grid stands between the camera at z -12 and the stage. At its distance of 4 the view
		// reaches about 2.3 up and 3.5 across, far inside its 20 by 15, so each click's nearest
		// hit is the grid. Layer 10 lets Game.ShootScreen leave it out of an arrow's contacts.
		GameObject grid=Box("Grid",new Vector3(0,2,-8),new Vector3(20,15,0.1f),false);
		grid.layer=10;
		grid.AddComponent<AudioSource>();
		ShootAtGrid shooter=grid.AddComponent<ShootAtGrid>();
		shooter.arrows=new[]{ Arrow(ripple) };
		shooter.shootSound=new[]{ Clip("shoot") };
		grid.AddComponent<ShootPosition>().gridScript=shooter;
		
		// Hearts 1 to 3 sit in a row at y 5, at x -4.4, -3.8 and -3.2, each with its index and
		// both materials.
		main.hearts=new GameObject("Hearts");
		for(int i=1;i<=3;i++){
			GameObject heart=Quad("Heart"+i,new Vector3(-5+0.6f*i,5,5),Vector3.one*0.5f,false);
			heart.transform.parent=main.hearts.transform;
			Heart script=heart.AddComponent<Heart>();
			script.index=i;
			script.fullHeart=new Material("fullHeart");
			script.emptyHeart=new Material("emptyHeart");
			script.effect=new GameObject("Effect");
			script.effect.transform.parent=heart.transform;
		}
		
		// Box tags each box with its own name. Water, Foliage and the DeleteAll wall are triggers,
		// and Ground is solid. The wall at z 40 spans 200 by 200, so a shot anywhere on screen
		// that meets nothing nearer reaches it.
		Box("Water",new Vector3(0,-0.5f,0),new Vector3(40,1,16),true).AddComponent<ScrollWater>();
		Box("Ground",new Vector3(0,-0.5f,19),new Vector3(40,1,22),false);
		Box("Foliage",new Vector3(5.5f,2.5f,3),new Vector3(1.5f,3,1),true);
		Box("DeleteAll",new Vector3(0,0,40),new Vector3(200,200,1),true).AddComponent<DeleteAll>();
		
		GameObject debris=Prefab("Debris",true);
		debris.AddComponent<MoveDebris>();
		GameObject debrisSpawner=new GameObject("DebrisSpawner");
		debrisSpawner.transform.position=new Vector3(-15,0,6);
		debrisSpawner.AddComponent<SpawnDebris>().debris=new[]{ debris };
		GameObject leaf=Prefab("Leaf",true);
		leaf.AddComponent<Rigidbody>();
		leaf.AddComponent<Leaf>();
		new GameObject("LeafSpawner").AddComponent<SpawnLeaves>().leaf=leaf;
	}
	
	static GameObject Target (TargetMove.TargetType kind, GameObject ripple) {
		GameObject target=Prefab("Target_"+kind,true);
		target.AddComponent<AudioSource>();
		TargetMove script=target.AddComponent<TargetMove>();
		script.type=kind;
		script.life=1;
		script.ripplePrefab=ripple;
		script.croakSound=Clip("croak");
		// Only balloon, inflate and apple targets get a collider here, a trigger, tagged Balloon
		// or Apple; the other kinds get none from this method.
		if(kind==TargetMove.TargetType.balloon || kind==TargetMove.TargetType.inflate || kind==TargetMove.TargetType.apple){
			target.tag=kind==TargetMove.TargetType.apple ? "Apple" : "Balloon";
			target.transform.localScale=new Vector3(0.8f,1,0.8f);
			target.AddComponent<Collider>().isTrigger=true;
		}
		if(kind==TargetMove.TargetType.frog){
			GameObject frog=new GameObject("Frog");
			frog.AddComponent<Animation>();
			frog.transform.parent=target.transform;
			new GameObject("FrogBody").transform.parent=frog.transform;
		}
		return target.MakePrefab();
	}
	
	// The butt holds its Target and Bull triggers as direct children, the bull just in front.
	static GameObject Butt () {
		GameObject butt=new GameObject("Butt");
		Box("Target",Vector3.zero,new Vector3(1,1,0.1f),true).transform.parent=butt.transform;
		// Bull's front face is at z -0.11 and Target's at -0.05, so a ray from the camera meets
		// Bull first, and Game.ShootScreen hands over Bull's contact first.
		Box("Bull",new Vector3(0,0,-0.06f),new Vector3(0.3f,0.3f,0.1f),true).transform.parent=butt.transform;
		return butt.MakePrefab();
	}
	
	static GameObject Arrow (GameObject ripple) {
		GameObject arrow=new GameObject("Arrow");
		arrow.transform.localScale=new Vector3(0.1f,0.1f,1);
		arrow.AddComponent<AudioSource>();
		arrow.AddComponent<Rigidbody>();
		// The collider is a trigger, and Game.ShootScreen stops handing over contacts once this
		// collider is disabled or the arrow is gone.
		arrow.AddComponent<Collider>().isTrigger=true;
		new GameObject("Feathers").transform.parent=arrow.transform;
		ArrowSpin script=arrow.AddComponent<ArrowSpin>();
		script.shadowPrefab=Prefab("Shadow",true);
		script.messagePrefab=Prefab("Message",false);
		script.messagePrefab.AddComponent<ArrowMessage>().customGUI=new GUIStyle();
		script.ripplePrefab=ripple;
		script.power=500;
		script.angle=90;
		script.damage=1;
		return arrow.MakePrefab();
	}
	
	static GameObject Camera (Vector3 position) {
		// The MainCamera tag is what Camera.main looks up, and with it every click and shot ray.
		GameObject cam=new GameObject("Main Camera"){ tag="MainCamera" };
		cam.transform.position=position;
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		return cam;
	}
	
	// Every scene fades in and out through a quad in front of the camera and a darker one behind it.
	static void Fade () {
		GameObject fade=Quad("Fade",Vector3.zero,Vector3.one,false);
		fade.AddComponent<LoadNextScene>().darkQuad=Quad("Dark",Vector3.zero,Vector3.one,false).renderer;
	}
	
	static void BackToTitle () {
		Quad("BackToTitle",new Vector3(0,-3.8f,8),new Vector3(3,0.8f,0.1f)).AddComponent<BackToTitle>().menuSound=Clip("menu");
	}
	
	static GameObject Loop (string name) {
		GameObject loop=new GameObject(name);
		loop.SetActive(false);
		return loop;
	}
	
	static GameObject Prefab (string name, bool visible) {
		GameObject prefab=new GameObject(name);
		if(visible){
			prefab.AddComponent<Renderer>().material=new Material(name);
		}
		return prefab.MakePrefab();
	}
	
	// A blank quad; with a collider it can be clicked, and it has a voice for its click sound.
	static GameObject Quad (string name, Vector3 position, Vector3 scale, bool clickable=true) {
		GameObject quad=new GameObject(name);
		quad.transform.position=position;
		quad.transform.localScale=scale;
		quad.AddComponent<Renderer>().material=new Material(name);
		if(clickable){
			quad.AddComponent<Collider>();
			quad.AddComponent<AudioSource>();
		}
		return quad;
	}
	
	static GameObject Box (string name, Vector3 position, Vector3 scale, bool trigger) {
		// Quad is told the box isn't clickable, so the collider added below is the box's only one.
		GameObject box=Quad(name,position,scale,false);
		box.tag=name;
		box.AddComponent<Collider>().isTrigger=trigger;
		return box;
	}
	
	static AudioClip Clip (string name) { return new AudioClip(name); }
}
