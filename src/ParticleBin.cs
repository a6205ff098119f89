/*
 * Keeps a growing pool each for hero and enemy particle effects. SetParticle takes a free instance
 * from the chosen pool, places and reparents it, and sets its colour animation. Start must run
 * first, because it creates the pools from the two prefabs.
 */
using UnityEngine;

public class ParticleBin : MonoBehaviour {
	
	public enum HeroOrEnemy {
		Hero,
		Enemy
	}
	
	private Recycler particlesHero;
	private Recycler particlesEnemy;
	
	public GameObject particleHero;
	public GameObject particleEnemy;
	
	// Use this for initialization
	void Start () {
		particlesHero = new Recycler(particleHero, TypeOfRecycler.Particles);
		particlesEnemy = new Recycler(particleEnemy, TypeOfRecycler.Particles);
	}

	public void SetParticle (Vector3 positionOfParticle, Quaternion rotationOfParticle, Color[] colorsOfParticle, HeroOrEnemy heroOrEnemy, Transform parentObject ) {
		switch (heroOrEnemy) {
			case HeroOrEnemy.Hero:
				GameObject freeParticleHero = particlesHero.nextFree;
				ParticleAnimator colorAnimatorOfHeroParticle = freeParticleHero.GetComponent<ParticleAnimator>();

				freeParticleHero.transform.position = positionOfParticle;
				freeParticleHero.transform.rotation = rotationOfParticle;
				// Reparenting moves the instance out of the pool's holder object, but the pool
				// still tracks it in its list.
				freeParticleHero.transform.parent = parentObject;
			
				// The caller's array is assigned as-is and becomes the animator's colour sequence.
				colorAnimatorOfHeroParticle.colorAnimation = colorsOfParticle;
				
				break;
			case HeroOrEnemy.Enemy:
				GameObject freeParticleEnemy = particlesEnemy.nextFree;
				ParticleAnimator colorAnimatorOfEnemyParticle = freeParticleEnemy.GetComponent<ParticleAnimator>();

				freeParticleEnemy.transform.position = positionOfParticle;
				freeParticleEnemy.transform.rotation = rotationOfParticle;
				freeParticleEnemy.transform.parent = parentObject;
			
				colorAnimatorOfEnemyParticle.colorAnimation = colorsOfParticle;
				
				break;
		}
		
	}
}
