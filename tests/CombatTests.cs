/*
 * Drives a built scene frame by frame at 1/60 s and checks firing, movement, hits and deaths of
 * the hero and the enemy, the bullets and bursts their pools hand out and take back, and the gem.
 * Contacts come from Scene.Touch, or from a message sent straight to the enemy, as the physics
 * detects no collisions. Live<T> reads the bullets held under the RecycledBullets object.
 */
using System.Collections.Generic;
using System.Linq;
using PriraRo;
using UnityEngine;
using Xunit;

public class CombatTests : SceneTest
{
	[Fact]
	public void HeroFiresOneBulletFromEachGunInTheValuesHue()
	{
		Load();
		scene.hero.Fire(0f);
		HeroBullet[] bullets = Live<HeroBullet>();
		Assert.Equal(new[] { "HeroBulletL(Clone)", "HeroBulletR(Clone)" }, bullets.Select(b => b.name));
		Assert.Equal(scene.hero.transform.Find("GunR").position, bullets[1].transform.position);
		// Cyan at alpha 0.7 is the colour Fire gives at value 0.
		Assert.All(bullets, b => Assert.Equal(new Color(0f, 1f, 1f, 0.7f), b.renderer.material.color));
		Assert.True(GameObject.Find("BulletPlayer").GetComponent<AudioSource>().isPlaying);

		// After SelfDestruct has started, Fire adds no bullets.
		scene.hero.StartCoroutine(scene.hero.SelfDestruct());
		scene.hero.Fire(0f);
		Assert.Equal(2, Live<HeroBullet>().Length);
	}

	[Fact]
	public void HeroMovesWithTheLeftStickAndAutofiresWithTheRight()
	{
		Load();
		scene.leftJoystick.position = new Vector2(1f, -1f);
		scene.rightJoystick.tapCount = 1;
		Run(0.5f);
		Assert.Equal(new Vector3(-2.5f, -22.5f, 50f).ToString(), scene.hero.transform.position.ToString());
		HeroBullet[] bullets = Live<HeroBullet>();
		// The first volley's hue is (-1 + 0.02 + 1) * 180 = 3.6 degrees; two guns over 8 volleys
		// in 0.5 s give 16 bullets, and the hue has moved on by the last.
		Assert.Equal(Colors.ColorFromHSV((-1f + 0.02f + 1f) * 180f, 1f, 1f, 0.7f), bullets[0].renderer.material.color);
		Assert.Equal(2 * 8, bullets.Length);
		Assert.NotEqual(bullets[0].renderer.material.color, bullets.Last().renderer.material.color);
	}

	[Fact]
	public void HeroMoveIsBlockedPastTheCameraBounds()
	{
		Load();
		// Past the camera bounds a push further out is blocked, while (-1, -1) brings the hero
		// back 2.5 units on each axis in 30 frames, 5 units a second.
		scene.hero.transform.position = new Vector3(-200f, 60f, 50f);
		scene.leftJoystick.position = new Vector2(1f, 1f);
		Run(0.5f);
		Assert.Equal(new Vector3(-200f, 60f, 50f), scene.hero.transform.position);
		scene.leftJoystick.position = new Vector2(-1f, -1f);
		Run(0.5f);
		Assert.Equal(new Vector3(-197.5f, 57.5f, 50f).ToString(), scene.hero.transform.position.ToString());
	}

	[Fact]
	public void HeroLosesLifeToEnemyBulletsDiesOnceAndIsDestroyed()
	{
		Load();
		Run(1.2f);
		EnemyBullet bullet = Live<EnemyBullet>()[0];
		scene.hero.Fire(0f);
		HeroBullet[] pool = Live<HeroBullet>();
		// Each enemy bullet costs 0.2 of life: 0.8, 0.6, 0.4, then 0.2; a gem costs nothing.
		for (int hit = 1; hit <= 4; hit++)
		{
			Scene.Touch(bullet, scene.hero);
			Assert.Equal(1f - hit * 0.2f, scene.code.life, 4);
		}
		Scene.Touch(scene.gem, scene.hero);
		Assert.Equal(0.2f, scene.code.life, 4);
		Assert.False(scene.code.heroDied);

		// The fifth hit takes life to 0 and kills; a further hit lowers life to -0.2 but death
		// does not run again, as the velocity it set is unchanged.
		Scene.Touch(bullet, scene.hero);
		Assert.True(scene.code.heroDied);
		Rigidbody body = scene.hero.rigidbody;
		Assert.False(body.isKinematic);
		Vector3 thrown = body.velocity;
		Scene.Touch(bullet, scene.hero);
		Assert.Equal(-0.2f, scene.code.life, 4);
		Assert.Equal(thrown, body.velocity);

		// The hero is destroyed 2.9 to 3.1 s after dying, and the pooled hero bullets go with it.
		Run(2.9f);
		Assert.True(scene.hero != null);
		Run(0.2f);
		Assert.True(scene.hero == null);
		Assert.All(pool, b => Assert.True(b == null));
	}

	[Fact]
	public void EnemyGlidesInThenTracesItsPath()
	{
		Load();
		Host.Step(1f / 60f);
		Assert.Equal(new Vector3(-400f, 0f, -100f), scene.enemy.transform.position);
		// By 0.4 s the enemy has moved in from (-400, 0, -100); from 1 s on it keeps moving within
		// x -103 to 17 and y -60 to 60, at the same depth.
		Run(0.4f);
		Assert.InRange(scene.enemy.transform.position.x, -399f, -150f);
		Run(0.6f);
		Vector3 onPath = scene.enemy.transform.position;
		Run(0.1f);
		Vector3 later = scene.enemy.transform.position;
		Assert.NotEqual(onPath, later);
		Assert.InRange(later.x, -103f, 17f);
		Assert.InRange(later.y, -60f, 60f);
		Assert.Equal(-100f, later.z);
	}

	[Theory]
	[InlineData(Enemy.ShootMode.SLoop, "0 1 2 0 1 2")]
	[InlineData(Enemy.ShootMode.SPinPon, "0 1 2 2 1 0 0 1")]
	[InlineData(Enemy.ShootMode.SMass, "012 012 012")]
	public void EnemyFiresItsPatternFromItsGuns(Enemy.ShootMode shootMode, string pattern)
	{
		Load(shootMode);
		Transform[] guns = Enumerable.Range(0, 3).Select(i => scene.enemy.transform.Find("Gun" + i)).ToArray();
		HashSet<EnemyBullet> seen = new HashSet<EnemyBullet>();
		List<string> shots = new List<string>();
		// Where(seen.Add) keeps only bullets new this frame, each matched to the gun sharing its
		// rotation, so one frame's gun numbers make one volley; the loop stops once the joined
		// volleys are as long as the pattern, or after 300 frames.
		for (int frame = 0; frame < 300 && string.Join(" ", shots).Length < pattern.Length; frame++)
		{
			Host.Step(1f / 60f);
			string volley = "";
			foreach (EnemyBullet bullet in Live<EnemyBullet>().Where(seen.Add))
			{
				volley += System.Array.FindIndex(guns, g => Quaternion.Equals(g.rotation, bullet.transform.rotation));
			}
			if (volley != "")
			{
				shots.Add(volley);
			}
		}
		Assert.Equal(pattern, string.Join(" ", shots));
	}

	[Fact]
	public void EnemyBulletsComeFromOnePrefabOrOnePerGunInCyclingHues()
	{
		Load();
		Run(1.2f);
		EnemyBullet[] bullets = Live<EnemyBullet>();
		Assert.All(bullets, b => Assert.Equal("EnemyBullet(Clone)", b.name));
		float[] hues = bullets.Select(b => Colors.ColorToHSV(b.renderer.material.color).H).ToArray();
		// Each shot moves the hue by 100/60, about 1.67 degrees, and the second material takes the
		// opposite hue.
		Assert.Equal((hues[0] + 100f / 60f) % 360f, hues[1], 1);
		Assert.Equal((hues[0] + 180f) % 360f, Colors.ColorToHSV(bullets[0].renderer.materials[1].color).H, 1);

		// With three prefabs, SLoop clones the next one for each shot: B0, B1, B2, then B0.
		Host.Clear();
		scene = Scene.Build(Enemy.ShootMode.SLoop);
		scene.enemy.bullet = new[] { scene.EnemyBullet("B0").transform, scene.EnemyBullet("B1").transform, scene.EnemyBullet("B2").transform };
		scene.Load();
		Run(1.2f);
		Assert.Equal(new[] { "B0(Clone)", "B1(Clone)", "B2(Clone)", "B0(Clone)" }, Live<EnemyBullet>().Take(4).Select(b => b.name));
	}

	[Fact]
	public void EnemyLosesLifeToHeroBulletsDiesOnceAndIsDestroyed()
	{
		Load();
		scene.hero.Fire(0f);
		HeroBullet bullet = Live<HeroBullet>()[0];
		Scene.Touch(scene.gem, scene.enemy);
		Assert.Equal(50f, scene.enemy.life);
		Assert.True(GameObject.Find("HitEnemy").GetComponent<AudioSource>().isPlaying);
		// Sent to the enemy alone, so the bullet's own handlers do not run and it can hit six
		// times: at 10 a hit life falls from 50 to -10, yet the enemy is counted dead once.
		for (int hit = 0; hit < 6; hit++)
		{
			scene.enemy.SendMessage("OnTriggerEnter", bullet.GetComponent<Collider>(), SendMessageOptions.RequireReceiver);
		}
		Assert.Equal(-10f, scene.enemy.life);
		Assert.Equal("EnemyDead", scene.enemy.tag);
		Assert.Equal(1, scene.code.enemiesDestroyed);
		Assert.False(scene.enemy.rigidbody.isKinematic);
		// The dead enemy is destroyed 14.9 to 15.1 s after dying.
		Run(14.9f);
		Assert.True(scene.enemy != null);
		Run(0.2f);
		Assert.True(scene.enemy == null);
	}

	[Fact]
	public void EliminateRemovesTheEnemyWithoutDeath()
	{
		Load();
		Run(1.2f);
		EnemyBullet[] pool = Live<EnemyBullet>();
		// Eliminate marks the enemy dead but keeps it kinematic and counts no kill; within 0.5 s
		// it and its pooled bullets are destroyed.
		scene.enemy.StartCoroutine(scene.enemy.Eliminate());
		Assert.Equal("EnemyDead", scene.enemy.tag);
		Assert.True(scene.enemy.rigidbody.isKinematic);
		Run(0.5f);
		Assert.True(scene.enemy == null);
		Assert.All(pool, b => Assert.True(b == null));
		Assert.Equal(0, scene.code.enemiesDestroyed);
	}

	[Fact]
	public void HeroBulletsFlyHomeBurstAndReturnToThePool()
	{
		Load();
		Host.Step(1f / 60f);
		scene.hero.Fire(0f);
		HeroBullet bullet = Live<HeroBullet>()[0];
		// A hero bullet leaves at 100 units a second towards -z; in 0.25 s it has gone over 20 of
		// those 25 units and turned 2 to 10 units towards lower x.
		Assert.Equal(new Vector3(0f, 0f, -100f), bullet.rigidbody.velocity);
		Vector3 start = bullet.transform.position;
		Run(0.25f);
		Assert.True(bullet.transform.position.z < start.z - 20f);
		Assert.InRange(Flat(bullet.transform.position - start), 2f, 10f);
		Assert.True(bullet.transform.position.x < start.x);

		// A hit deactivates the bullet and hangs a burst under the enemy, its colours going from
		// opaque cyan to alpha 0.3; the next Fire reuses that same bullet.
		Scene.Touch(bullet, scene.enemy);
		Assert.False(bullet.gameObject.activeSelf);
		ParticleAnimator burst = scene.enemy.transform.Find("HeroParticle(Clone)").GetComponent<ParticleAnimator>();
		Assert.Equal(new Color(0f, 1f, 1f, 1f), burst.colorAnimation[0]);
		Assert.Equal(0.3f, burst.colorAnimation[4].a);

		scene.hero.Fire(0f);
		Assert.True(bullet.gameObject.activeSelf);
		HitWall(bullet, "HeroParticle(Clone)");
	}

	[Fact]
	public void EnemyBulletsFlyHomeBurstAndReturnToThePool()
	{
		Load();
		Run(1.2f);
		EnemyBullet bullet = Live<EnemyBullet>()[1];
		// An enemy bullet leaves at 60 units a second towards +z and closes 5 to 25 units on the
		// hero in x and y within 0.5 s.
		Assert.Equal(new Vector3(0f, 0f, 60f), bullet.rigidbody.velocity);
		float gap = Flat(bullet.transform.position - scene.hero.transform.position);
		Run(0.5f);
		Assert.InRange(gap - Flat(bullet.transform.position - scene.hero.transform.position), 5f, 25f);

		Scene.Touch(bullet, scene.hero);
		Assert.False(bullet.gameObject.activeSelf);
		Assert.NotNull(scene.hero.transform.Find("EnemyParticle(Clone)"));

		HitWall(Live<EnemyBullet>()[0], "EnemyParticle(Clone)");
	}

	[Fact]
	public void CannonShellsGoUpAndForwardUnsteered()
	{
		scene = Scene.Build(Enemy.ShootMode.SLoop);
		// Set on the prefab before Load, so every clone copies it; the shell's x then stays fixed,
		// as nothing steers it.
		scene.enemyBullet.GetComponent<EnemyBullet>().isCannon = true;
		scene.Load();
		Run(1.2f);
		EnemyBullet shell = Live<EnemyBullet>()[1];
		Assert.Equal(new Vector3(0f, 1.2f, 1.2f).ToString(), shell.rigidbody.velocity.ToString());
		float x = shell.transform.position.x;
		Run(0.1f);
		Assert.Equal(x, shell.transform.position.x);
	}

	[Fact]
	public void ParticleBinBurstsUnderTheHitObjectAndDisableOnReturnsThem()
	{
		Load();
		Host.Step(1f / 60f);
		Color[] colours = new Color[5];
		// The colour array is handed on as it is, not copied; by 1.1 s the burst is back under the
		// ParticleBin, inactive, and the next burst of its kind reuses it.
		scene.particleBin.SetParticle(Vector3.zero, Quaternion.identity, colours, ParticleBin.HeroOrEnemy.Enemy, scene.hero.transform);
		scene.particleBin.SetParticle(Vector3.zero, Quaternion.identity, colours, ParticleBin.HeroOrEnemy.Hero, scene.hero.transform);
		Transform particle = scene.hero.transform.Find("EnemyParticle(Clone)");
		Assert.Same(colours, particle.GetComponent<ParticleAnimator>().colorAnimation);
		Assert.NotNull(scene.hero.transform.Find("HeroParticle(Clone)"));

		Run(1.1f);
		Assert.Same(scene.particleBin.transform, particle.parent);
		Assert.False(particle.gameObject.activeSelf);
		scene.particleBin.SetParticle(Vector3.zero, Quaternion.identity, colours, ParticleBin.HeroOrEnemy.Enemy, scene.enemy.transform);
		Assert.Same(particle, scene.enemy.transform.Find("EnemyParticle(Clone)"));
	}

	[Fact]
	public void RecyclerReusesFreeObjectsGrowsAndEliminatesOnePerStep()
	{
		Load();
		// Two copies to start: nextFree activates a free one under the ParticleBin, a freed one is
		// handed out first again, and with none free a third is made.
		Recycler recycler = new Recycler(scene.particleBin.particleHero, 2, TypeOfRecycler.Particles);
		Assert.Equal(2, recycler.countFree());
		GameObject first = recycler.nextFree;
		Assert.True(first.activeSelf);
		Assert.Same(scene.particleBin.transform, first.transform.parent);
		Assert.Equal(1, recycler.countFree());
		recycler.freeObject(first);
		Assert.Same(first, recycler.nextFree);
		GameObject second = recycler.nextFree, third = recycler.nextFree;
		Assert.Equal(3, new[] { first, second, third }.Distinct().Count());
		Assert.Equal(new[] { 0, 3 }, new[] { recycler.countFree(), recycler.countTotal() });

		recycler.freeObject(third);
		// The first step destroys the two objects in use and keeps the freed one, which the next
		// step destroys.
		scene.hero.StartCoroutine(recycler.EliminateAllStepByStep());
		Host.Step(0.02f);
		Assert.Equal(new[] { true, true, false }, new[] { first == null, second == null, third == null });
		Assert.Equal(1, recycler.countFree());
		Host.Step(0.02f);
		Assert.True(third == null);
		Assert.Equal(new[] { 0, 3 }, new[] { recycler.countFree(), recycler.countTotal() });
	}

	[Fact]
	public void GemFliesToTheHeroAndIsCollected()
	{
		Load();
		// The gem reaches the hero within 90 frames; collecting it counts one gem and leaves an
		// effect and a one-shot sound at volume 0.5, the gem going the next frame and the sound
		// within a second.
		for (int frame = 0; frame < 90 && !scene.gem.transform.position.Equals(scene.hero.transform.position); frame++)
		{
			Host.Step(1f / 60f);
		}
		Assert.Equal(scene.hero.transform.position, scene.gem.transform.position);
		Scene.Touch(scene.gem, scene.hero);
		Assert.Equal(1, scene.code.gems);
		Assert.NotNull(GameObject.Find("GemEffect(Clone)"));
		AudioSource sound = GameObject.Find("One shot audio").GetComponent<AudioSource>();
		Assert.Equal(0.5f, sound.volume);
		Host.Step(1f / 60f);
		Assert.True(scene.gem == null);
		Run(1f);
		Assert.True(sound == null);
	}

	[Fact]
	public void GemDestroysItselfWithNoHero()
	{
		Load();
		// Without the hero, the gem destroys itself within three frames.
		Object.Destroy(scene.hero.gameObject);
		Run(0.05f);
		Assert.True(scene.gem == null);
	}

	/// <summary>
	/// Length in the x-y plane, z dropped.
	/// </summary>
	static float Flat(Vector3 v)
	{
		return new Vector3(v.x, v.y, 0f).magnitude;
	}

	/// <summary>
	/// The bullet touches a BulletDestroyer: it goes back to its pool with no burst.
	/// </summary>
	static void HitWall(Component bullet, string burst)
	{
		// The wall is a new object, so no burst under it shows none was hung there.
		GameObject wall = new GameObject("Wall");
		wall.tag = "BulletDestroyer";
		wall.AddComponent<Collider>();
		Scene.Touch(bullet, wall.transform);
		Assert.False(bullet.gameObject.activeSelf);
		Assert.Null(wall.transform.Find(burst));
	}
}
