using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine's state is static: each test starts from an empty scene and empty preferences.
/// </summary>
public abstract class SceneTest
{
	protected Scene scene;

	protected SceneTest()
	{
		Host.Clear();
		PlayerPrefs.DeleteAll();
	}

	protected void Load(Enemy.ShootMode shootMode = Enemy.ShootMode.SLoop)
	{
		scene = Scene.Build(shootMode);
		scene.Load();
	}

	protected static void Run(float seconds)
	{
		for (int i = Mathf.RoundToInt(seconds * 60f); i > 0; i--)
		{
			Host.Step(1f / 60f);
		}
	}

	protected static T[] Live<T>() where T : Component
	{
		return GameObject.Find("RecycledBullets").GetComponentsInChildren<T>();
	}
}
