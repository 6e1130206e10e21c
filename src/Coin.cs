/*
 * A physics coin that bounces until its first collision, then becomes a kinematic trigger on the
 * Default layer so the player can pass through it and collect it. Collection hides the view, plays
 * particles, logs the event and credits currency. OnRecycled restores the physical state so the
 * coin can be reused.
 */
using UnityEngine;

public class Coin : MonoBehaviour 
{
	public GameObject view;
	public ParticleSystem particles;
	Rigidbody2D body;
	CircleCollider2D localCollider;

	// Use this for initialization
	void Start () 
	{
		body = GetComponent<Rigidbody2D>();
		localCollider = GetComponent<CircleCollider2D>();
		
		
		particles.Play();
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		localCollider.isTrigger = true;
		body.isKinematic = true;
		gameObject.layer = LayerMask.NameToLayer("Default");
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == PogoChickManager.Tags.Player.ToString ()) 
		{
			// Disabling the collider stops a second trigger from counting the same coin twice.
			localCollider.enabled = false;
			Explode ();

			AnalyticsManager.Instance.LogCoinCollected();

			PogoChickManager.Instance.model.CurrencyCollected();
		}
	}

	void Explode()
	{
		view.SetActive (false);
		particles.Play();
	}

	public void OnRecycled()
	{
		// Components are fetched here too, so recycling works even if Start has not yet run.
		body = GetComponent<Rigidbody2D>();
		localCollider = GetComponent<CircleCollider2D>();

		localCollider.isTrigger = false;
		body.isKinematic = false;
		gameObject.layer = LayerMask.NameToLayer("Coin");
		localCollider.enabled = true;

		view.SetActive (true);
		transform.position = new Vector3(-1000, -1000, 0);
	}
}
