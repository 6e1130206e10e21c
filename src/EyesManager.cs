/*
 * Keeps exactly one of three faces active. Each frame until death, the scared face shows when body
 * rotation is outside -45 to 30 degrees, and the normal face otherwise. SetDead(true) locks in the
 * dead face. SetDead(false) clears the flag, so Update resumes switching.
 */
using UnityEngine;

public class EyesManager : MonoBehaviour {

	public GameObject normalFace;
	public GameObject scaredFace;
	public GameObject deadFace;
	public Rigidbody2D rBody;

	bool isDead;
	float safeZoneMinAngle = -45;
	float safeZoneMaxAngle = 30;
	
	void ActivateFace(GameObject face)
	{
		normalFace.SetActive (false);
		scaredFace.SetActive (false);
		deadFace.SetActive (false);
		face.SetActive (true);
	}

	void Awake () {
		ActivateFace (normalFace);
	}

	void Update () {
		if (!isDead && rBody != null) {
			float angle = rBody.rotation;
			if (angle > safeZoneMaxAngle || angle < safeZoneMinAngle) {
				ActivateFace (scaredFace);
			} else {
				ActivateFace (normalFace);
			}
		}
	}

	public void SetDead(bool dead = true) {
		isDead = dead;

		if(isDead) {
			ActivateFace (deadFace);
		}
	}


}
