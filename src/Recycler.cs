/*
 * Object pool for cloned game objects: inactive clones count as free, and nextFree hands out the
 * first one or clones a new one when none is free. freeObject returns an object by deactivating
 * it. Clones are parented under RecycledBullets or RecycledParticles, chosen by TypeOfRecycler,
 * and that scene object must exist when the pool is built.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public enum TypeOfRecycler {
	Bullets,
	Particles
}

public class Recycler {
	
	#region fields & properties
	
		private List<GameObject> objectList;
		private GameObject objectToRecycle;
		private Transform parentOfObject;
	
		public GameObject nextFree
		{
			get { 
				// Destroyed entries compare equal to null in Unity and are skipped, so they stay
				// in the list but are never handed out again.
				GameObject g = objectList.Where(item => item != null && item.activeSelf == false).FirstOrDefault();
		
				// If all objects are in use, let's create a new one
				if (g == null)
				{
					// Growth has no upper bound: every call made while all clones are active adds
					// one more.
					g = Object.Instantiate(objectToRecycle) as GameObject;
					g.transform.parent = parentOfObject;
				    objectList.Add(g);
				}
				
				g.SetActive(true);
				return g;}
		}
	
		public IEnumerator EliminateAllStepByStep () {
			int i=0;
			// Destroys one entry per fixed update, so a pool of 30 takes 30 physics steps; the
			// destroyed entries remain in the list.
			while (i <= objectList.Count -1) {
				Object.Destroy(objectList[i]);
				yield return new WaitForFixedUpdate();
				i=i+1;
			};
			
			yield return true;
		}

	
	#endregion
	
	#region constructor

	
	public Recycler(GameObject go, int totalObjectsAtStart, TypeOfRecycler typeOfRecycler)
	{
		// Pre-creates totalObjectsAtStart inactive clones, so early nextFree calls reuse them
		// instead of instantiating.
		objectList = new List<GameObject>(totalObjectsAtStart);
		objectToRecycle = go;
		switch (typeOfRecycler) {
			case TypeOfRecycler.Bullets:
				parentOfObject = GameObject.Find("RecycledBullets").transform;
				break;
			case TypeOfRecycler.Particles:
				parentOfObject = GameObject.Find("RecycledParticles").transform;
				break;
		}
		
		for (int i = 0; i < totalObjectsAtStart; i++)
		{
			GameObject tmp = Object.Instantiate(go) as GameObject;
			tmp.transform.parent = parentOfObject;
			tmp.gameObject.SetActive(false);
			objectList.Add(tmp);	
		}
	}
	
	// Dynamicso.
	public Recycler(GameObject go, TypeOfRecycler typeOfRecycler)
	{
		switch (typeOfRecycler) {
			case TypeOfRecycler.Bullets:
				parentOfObject = GameObject.Find("RecycledBullets").transform;
				break;
			case TypeOfRecycler.Particles:
				parentOfObject = GameObject.Find("RecycledParticles").transform;
				break;
		}
		
		objectList = new List<GameObject>(0);
		objectToRecycle = go;
	}
	
	#endregion
	
	
	public int countFree()
	{
		return objectList.Where(item => item != null && item.activeSelf == false).Count();
	}
	
	public int countTotal()
	{
		return objectList.Count();
	}

		// Sets a gameobject as inactive, including this in the
	// available pool for the filter query of the nextFree
	// property
	public void freeObject (GameObject objectToFree) {
		objectToFree.gameObject.SetActive(false);
	}
	
	
	
	
}
