using UnityEngine;
using System;

/// <summary>
/// The start: plays the host's part. It loads the scene and runs 20 s of frames with the left stick
/// pushed and the right stick held, reports contacts as the physics engine would, clicks a panel
/// button and changes the song, and prints what happens.
/// </summary>
static class Program {
	
	static void Main(string[] args) {
		Enemy.ShootMode shootMode = args.Length > 0 ? (Enemy.ShootMode)Enum.Parse(typeof(Enemy.ShootMode), args[0]) : Enemy.ShootMode.SLoop;
		Console.WriteLine("Shoot mode: " + shootMode);
		Scene scene = Scene.Build(shootMode);
		scene.Load();
		scene.leftJoystick.position = new Vector2(1f, 0.6f);
		scene.rightJoystick.tapCount = 1;
		GameObject bullets = GameObject.Find("RecycledBullets");
		
		for (int frame = 1; frame <= 20 * 60; frame++) {
			Host.Step(1f / 60f);
			if (frame % 30 == 0 && scene.enemy != null && scene.enemy.tag == "EnemyM") {
				Touch(bullets.GetComponentsInChildren<HeroBullet>(), scene.enemy);
			}
			if (frame % 45 == 0 && scene.hero != null && !scene.code.heroDied) {
				Touch(bullets.GetComponentsInChildren<EnemyBullet>(), scene.hero);
			}
			if (scene.gem != null && scene.hero != null && (scene.gem.transform.position - scene.hero.transform.position).magnitude < 2f) {
				Touch(new Component[] { scene.gem }, scene.hero);
			}
			if (frame == 240) {
				Console.WriteLine("panel: click Coin");
				Host.Click("Coin");
			}
			if (frame == 300) {
				Console.WriteLine("music: ChangeSong(1)");
				scene.music.StartCoroutine(scene.music.ChangeSong(1));
			}
			if (frame % 60 == 0) {
				Report(frame / 60, scene);
			}
		}
	}
	
	/// <summary>
	/// The first live body touches the target.
	/// </summary>
	static void Touch(Component[] bodies, Component target) {
		if (bodies.Length == 0) {
			return;
		}
		Component body = bodies[0];
		Console.WriteLine("contact: " + body.name + (body.renderer != null ? " " + body.renderer.material.color : "") + " touches " + target.name);
		Scene.Touch(body, target);
	}
	
	static void Report(int second, Scene scene) {
		Console.WriteLine("t=" + second + "s");
		Console.WriteLine("  hero: " + (scene.hero != null ? "at " + scene.hero.transform.position : "gone")
			+ "; code: life " + scene.code.life.ToString("F2") + ", hero died " + scene.code.heroDied
			+ ", enemies destroyed " + scene.code.enemiesDestroyed + ", gems " + scene.code.gems);
		Console.WriteLine("  enemy: " + (scene.enemy != null ? "at " + scene.enemy.transform.position + ", life " + scene.enemy.life + ", tag " + scene.enemy.tag : "gone")
			+ "; enemy bullets in flight: " + GameObject.Find("RecycledBullets").GetComponentsInChildren<EnemyBullet>().Length);
		Console.WriteLine("  music: " + scene.music.audio.clip.name + " at pitch " + scene.music.audio.pitch.ToString("F1")
			+ "; fps: " + scene.fps.guiText.text + "; spinner: " + scene.spinner.renderer.material.color);
	}
}
