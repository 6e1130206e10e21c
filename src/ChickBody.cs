/*
 * Any 2D collision on this body makes the parent ChickController explode.
 */
using UnityEngine;

public class ChickBody : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D collision)
	{
		GetComponentInParent<ChickController>().Explode();
	}			
}
