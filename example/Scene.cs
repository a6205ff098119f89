/*
 * Creates the shooter scene on the host. Build makes each top-level object through Add, gives it
 * components and field values, and stores the main scripts in public fields that the host program
 * drives and reads. Body gives an object a Rigidbody without gravity and a Collider. EnemyBullet,
 * HeroBullet and Particle build prefabs under the inactive holder. Build must run before Load, and
 * Touch reaches only objects that are active, because SendMessage skips inactive ones.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's scene, built in code as the engine would load it: every object is made inactive and
/// its fields are set, then Load switches them on in order, so that each Awake finds its fields and
/// the objects it looks up. Prefabs stay under the inactive "Prefabs" holder. Clips and art are
/// blank placeholders.
/// </summary>
public class Scene {
	
	/// <summary>
	/// Holds only top-level objects, in creation order; Load activates them in this order, so their
	/// scripts wake in this order too.
	/// </summary>
	public readonly List<GameObject> objects = new List<GameObject>();
	public readonly GameObject prefabs = new GameObject("Prefabs");
	public Codes code;
	public Joystick leftJoystick, rightJoystick;
	public SoundFXVolume soundFX;
	public ParticleBin particleBin;
	public MainMachine hero;
	public Enemy enemy;
	public GameObject enemyBullet;
	public GemPointer gem;
	public MusicPlayer music;
	public FPS fps;
	public HueSpinner spinner;
	public ScriptRotate rotator;
	public SfxRandomizer panel;
	
	public static Scene Build(Enemy.ShootMode shootMode) {
		Scene scene = new Scene();
		// This must come before any prefab is parented here, because AddComponent wakes a
		// behaviour at once when its object is active in the hierarchy.
		scene.prefabs.SetActive(false);
		scene.code = scene.Add("code").AddComponent<Codes>();
		
		GameObject camera = scene.Add("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		// Looks along -z at the hero's plane, upside down.
		camera.transform.position = new Vector3(0f, 0f, 150f);
		// AngleAxis(180, x axis) gives the quaternion (1, 0, 0, 0), which maps +z to -z; with the
		// camera at z 150, the hero at z 50 is 100 units ahead.
		camera.transform.rotation = Quaternion.AngleAxis(180f, new Vector3(1f, 0f, 0f));
		
		scene.leftJoystick = scene.Add("LeftJoystick").AddComponent<Joystick>();
		scene.rightJoystick = scene.Add("RightJoystick").AddComponent<Joystick>();
		
		scene.soundFX = scene.Add("SoundFX").AddComponent<SoundFXVolume>();
		// These six are children of SoundFX, so they are not in objects and wake when SoundFX is
		// activated; playOnAwake is already false by then.
		foreach (string sound in new string[] { "HitEnemy", "BulletEnemy", "DieEnemy", "HitPlayer", "BulletPlayer", "DiePlayer" }) {
			scene.Add(sound, scene.soundFX.transform).AddComponent<Synthesizer>().audio.playOnAwake = false;
		}
		
		// An empty holder; GameObject.Find skips inactive objects, so it can be found by name only
		// after Load.
		scene.Add("RecycledBullets");
		scene.particleBin = scene.Add("RecycledParticles").AddComponent<ParticleBin>();
		scene.particleBin.particleHero = scene.Particle("HeroParticle");
		scene.particleBin.particleEnemy = scene.Particle("EnemyParticle");
		
		GameObject hero = scene.Body("Hero", "HeroM", true, null);
		hero.transform.position = new Vector3(0f, -20f, 50f);
		hero.AddComponent<Move>();
		scene.hero = hero.AddComponent<MainMachine>();
		scene.hero.bullet_L = scene.HeroBullet("HeroBulletL");
		scene.hero.bullet_R = scene.HeroBullet("HeroBulletR");
		scene.hero.glL = "GunL";
		scene.hero.glR = "GunR";
		scene.Add("GunL", hero.transform).transform.localPosition = new Vector3(-3f, 0f, 0f);
		scene.Add("GunR", hero.transform).transform.localPosition = new Vector3(3f, 0f, 0f);
		
		GameObject enemy = scene.Body("Enemy", "EnemyM", true, null);
		enemy.transform.position = new Vector3(-400f, 0f, -100f);
		enemy.AddComponent<Animation>();
		scene.enemy = enemy.AddComponent<Enemy>();
		scene.enemyBullet = scene.EnemyBullet("EnemyBullet");
		scene.enemy.bullet = new Transform[] { scene.enemyBullet.transform };
		// Each name matches a child made by the loop: for i = 0, 1, 2 the guns sit at x -10, 0 and
		// 10 and are turned -10°, 0° and 10° about y.
		scene.enemy.gunLocator = new string[] { "Gun0", "Gun1", "Gun2" };
		for (int i = 0; i < 3; i++) {
			Transform gun = scene.Add("Gun" + i, enemy.transform).transform;
			gun.localPosition = new Vector3(10f * i - 10f, 0f, 0f);
			gun.localRotation = Quaternion.AngleAxis(10f * i - 10f, new Vector3(0f, 1f, 0f));
		}
		scene.enemy.animationInt = new AnimationClip[] { new AnimationClip() };
		scene.enemy.animationPlay = new AnimationClip[] { new AnimationClip(), new AnimationClip() };
		scene.enemy.shootMode = shootMode;
		scene.enemy.life = 50f;
		scene.enemy.has2Materials = true;
		
		// At (40, 20, 50), in the hero's z plane; it has a Collider but no Rigidbody.
		GameObject gem = scene.Add("Gem");
		gem.transform.position = new Vector3(40f, 20f, 50f);
		gem.AddComponent<AudioSource>();
		gem.AddComponent<Collider>();
		scene.gem = gem.AddComponent<GemPointer>();
		scene.gem.fx = scene.Add("GemEffect", scene.prefabs.transform).transform;
		scene.gem.gemSound = Blank("GemSound");
		
		GameObject music = scene.Add("Music");
		music.AddComponent<AudioSource>();
		scene.music = music.AddComponent<MusicPlayer>();
		scene.music.songs = new AudioClip[] { Blank("Song0"), Blank("Song1") };
		
		GameObject fps = scene.Add("FPS");
		fps.AddComponent<GUIText>();
		scene.fps = fps.AddComponent<FPS>();
		
		GameObject spinner = scene.Add("HueSpinner");
		spinner.AddComponent<Renderer>();
		scene.spinner = spinner.AddComponent<HueSpinner>();
		
		scene.rotator = scene.Add("Rotator").AddComponent<ScriptRotate>();
		scene.rotator.xyz = 2;
		scene.rotator.speedOfRotation = 5f;
		
		scene.panel = scene.Add("SfxPanel").AddComponent<SfxRandomizer>();
		scene.panel.synth = scene.panel.gameObject.AddComponent<Synthesizer>();
		scene.panel.synth.audio.playOnAwake = false;
		return scene;
	}
	
	/// <summary>
	/// SetActive(true) on each inactive, parentless object runs Activate, which gives every
	/// behaviour on it and on its children Awake once, then OnEnable where enabled. A second Load
	/// does nothing, because SetActive returns when the state is unchanged.
	/// </summary>
	public void Load() {
		foreach (GameObject g in objects) {
			g.SetActive(true);
		}
	}
	
	/// <summary>
	/// A contact, reported as the physics engine would: OnTriggerEnter to both, each with the
	/// other's collider.
	/// </summary>
	public static void Touch(Component body, Component target) {
		// The target receives the message first, then the body. DontRequireReceiver means a side
		// without OnTriggerEnter prints no error, and a side without a Collider receives null.
		target.SendMessage("OnTriggerEnter", body.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
		body.SendMessage("OnTriggerEnter", target.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// An enemy bullet prefab: tagged EnemyBullet, two materials, flying straight.
	/// </summary>
	public GameObject EnemyBullet(string name) {
		GameObject bullet = Body(name, "EnemyBullet", false, prefabs.transform);
		Renderer renderer = bullet.AddComponent<Renderer>();
		renderer.materials = new Material[] { new Material(renderer.material), new Material(renderer.material) };
		EnemyBullet enemyBullet = bullet.AddComponent<EnemyBullet>();
		enemyBullet.bulletForce = 60;
		enemyBullet.damage = 20f;
		return bullet;
	}
	
	Transform HeroBullet(string name) {
		GameObject bullet = Body(name, "Untagged", false, prefabs.transform);
		bullet.AddComponent<Renderer>();
		HeroBullet heroBullet = bullet.AddComponent<HeroBullet>();
		heroBullet.bulletForce = 100;
		heroBullet.damage = 10f;
		bullet.AddComponent<DestroyIf>().time = 1;
		return bullet.transform;
	}
	
	GameObject Particle(string name) {
		GameObject particle = Add(name, prefabs.transform);
		particle.AddComponent<ParticleAnimator>();
		particle.AddComponent<DisableOn>().secondsToDisable = 1f;
		return particle;
	}
	
	/// <summary>
	/// Touch fetches this Collider from both sides of a contact; kinematic is true for the hero and
	/// the enemy and false for the bullet prefabs.
	/// </summary>
	GameObject Body(string name, string tag, bool kinematic, Transform parent) {
		GameObject body = Add(name, parent);
		body.tag = tag;
		Rigidbody rigidbody = body.AddComponent<Rigidbody>();
		rigidbody.useGravity = false;
		rigidbody.isKinematic = kinematic;
		body.AddComponent<Collider>();
		return body;
	}
	
	/// <summary>
	/// A parentless object is made inactive and listed for Load. A child keeps its own active flag
	/// but counts as inactive while its parent is, so AddComponent during Build wakes nothing.
	/// </summary>
	GameObject Add(string name, Transform parent = null) {
		GameObject g = new GameObject(name);
		if (parent == null) {
			g.SetActive(false);
			objects.Add(g);
		} else {
			g.transform.parent = parent;
		}
		return g;
	}
	
	/// <summary>
	/// A placeholder clip: one second of silence.
	/// </summary>
	static AudioClip Blank(string name) {
		// 44100 samples on one channel at 44100 Hz give a length of 1 s; with no reader callback,
		// Play pulls no data.
		return AudioClip.Create(name, 44100, 1, 44100, false, false, null, null);
	}
}
