/*
 * Each press of A spawns a new explosion prefab with no parent, at the world origin.
 */
using UnityEngine;

public class ParticleTriger : MonoBehaviour {

	public GameObject explosionPrefab;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.A)){
			GameObject explosion = Instantiate(explosionPrefab);
			explosion.transform.localPosition= Vector3.zero;
		}
	}
}
