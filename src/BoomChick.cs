/*
 * Subscribes to the parent ChickController's ChickExploded event. On the explosion it
 * unsubscribes, plays a sound, spawns particles at the anchor and hides its own object.
 */
using UnityEngine;

public class BoomChick : MonoBehaviour {

	public ParticleSystem particlesPrefab;
	public Transform particleAnchor;
	ChickController chickController;
	// Use this for initialization
	void Start () {
		chickController = GetComponentInParent<ChickController>();
		chickController.ChickExploded += OnChickExploded;
	}

	void OnChickExploded()
	{
		chickController.ChickExploded -= OnChickExploded;

		AudioPlayer.PlaySound("pc_sfx_skin_boom");

		Instantiate(particlesPrefab,particleAnchor.position,Quaternion.identity);
		gameObject.SetActive(false);
	}
}
