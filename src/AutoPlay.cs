/*
 * Each physics step eases the body's rotation toward a target angle by a factor of
 * fixedDeltaTime*15. Outside the safe zone, the target is the current rotation, so there is no
 * correction.
 */
using UnityEngine;

public class AutoPlay : MonoBehaviour {

    public Rigidbody2D rBody;
    public float safeZoneMinAngle;
    public float safeZoneMaxAngle;
    public int plusDirection;
    public int minusDirection;
    float targetAngle;

    void FixedUpdate()
    {
        if (rBody != null) {
            float angle = rBody.rotation;

            if (angle > safeZoneMaxAngle) 
            {            
                targetAngle = rBody.rotation;
            } 
            else if (angle < safeZoneMinAngle) 
            {
                targetAngle = rBody.rotation;
            } 
            else if (angle > -10 && angle < 15) 
            {
                // This band only applies when the angle is inside the safe zone. Safe-zone angles
                // outside the band keep the previous target, which starts at 0.
                targetAngle = -12.5f;
			}

            rBody.rotation = Mathf.Lerp( rBody.rotation, targetAngle, Time.fixedDeltaTime*15);
        }
    }
}
