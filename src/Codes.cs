using UnityEngine;

/// <summary>
/// Sits on the scene object named "code" and keeps what the scripts report there: the hero's life
/// as a fraction and its death, the enemies destroyed and the gems collected.
/// </summary>
public class Codes : MonoBehaviour {
	
	public float life = 1f;
	public bool heroDied;
	public int enemiesDestroyed;
	public int gems;
	
	public void SetLife(float fraction) {
		life = fraction;
	}
	
	public void YouDied() {
		heroDied = true;
	}
	
	public void EnemyDied(float x) {
		enemiesDestroyed++;
	}
	
	public void GotGem() {
		gems++;
	}
}
