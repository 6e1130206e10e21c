/*
 * Plays a horse sound at random intervals between horseCooldownMin and horseCooldownMax seconds.
 * When ChickExploded fires, it unsubscribes and disables itself, which stops Update.
 */
using UnityEngine;

public class KnightChick : MonoBehaviour {

    public float horseCooldownMin;
    public float horseCooldownMax;

    float remainingTimeUntilhorse;
    ChickController chickController;

	// Use this for initialization
	void Start () {
        remainingTimeUntilhorse = Random.Range(horseCooldownMin, horseCooldownMax); 

        chickController = GetComponentInParent<ChickController>();
        chickController.ChickExploded += OnChickExploded;
    }

    void OnChickExploded()
    {
        chickController.ChickExploded -= OnChickExploded;
        enabled = false;
    }

	// Update is called once per frame
	void Update () {
        remainingTimeUntilhorse -= Time.deltaTime;

        if (remainingTimeUntilhorse <= 0)
        {
            AudioPlayer.PlaySound("horse");
            // The timer is reset rather than reduced by the overshoot, so leftover negative time
            // is discarded.
            remainingTimeUntilhorse = Random.Range(horseCooldownMin, horseCooldownMax);
        }
        
    }
}
