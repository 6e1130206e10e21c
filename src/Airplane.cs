/*
 * Plays a one-shot fly-by. When an object tagged as the player enters the trigger, the plane is
 * shown and tweened along x by moveByDistance over moveTime with linear ease, then hidden when the
 * tween completes. While the plane is visible, Update flips between the two animation frames every
 * animTime seconds.
 */
using UnityEngine;
using DG.Tweening;

public class Airplane : MonoBehaviour 
{
	public BoxCollider2D trigger;
	public Transform plane;
	public float moveByDistance;
	public float moveTime;
	public GameObject animFrameOn;
    public GameObject animFrameOff;
    public float animTime;

    bool isOn;
    float cooldown;

	// Use this for initialization
	void Start () 
    {
		plane.gameObject.SetActive(false);

        isOn = false;
        animFrameOn.SetActive(isOn);
        animFrameOff.SetActive(!isOn);
    }

	void OnTriggerEnter2D(Collider2D col)
	{
		Debug.Log (this + " " + col.tag);
		if (col.tag == PogoChickManager.Tags.Player.ToString ()) 
		{
			// Disabling the trigger makes the fly-by fire only once.
			trigger.enabled = false;
			StartAnim ();
		}
	}

	void Update () 
    {
        if (plane.gameObject.activeInHierarchy)
        {
            cooldown -= Time.deltaTime;
            if (cooldown <= 0)
            {
                cooldown = animTime;
                isOn = !isOn;
                animFrameOn.SetActive(isOn);
                animFrameOff.SetActive(!isOn);
            }
        }
    }

	void StartAnim()
	{
		plane.gameObject.SetActive (true);
		plane.DOMoveX (plane.position.x + moveByDistance, moveTime).OnComplete (OnAnimComplete).SetEase (Ease.Linear);
	}

	void OnAnimComplete()
	{
		plane.gameObject.SetActive (false);
	}
}
