/*
 * Moves the camera each physics step toward a box-collider zone, and moves that zone after the
 * follow target once the target leaves it. TrackPlayerBoundingBox runs only while both the target
 * and the zone are set. TrackPlayer is a margin-based alternative that clamps the camera to fixed
 * limits.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CamScroll : MonoBehaviour {
										
	public Transform followTarget;							
	public BoxCollider staticZone;
	public Vector2 maxXAndY;					
	public Vector2 minXAndY;						
	
	public float xMargin = 1f;		
	public float yMargin = 1f;		
	public float xSmooth = 8f;		
	public float ySmooth = 8f;
	
	void Awake()
	{
		
	}
	bool CheckXMargin()
	{
		return Mathf.Abs(transform.position.x - followTarget.position.x) > xMargin;
	}
	
	
	bool CheckYMargin()
	{
		Debug.Log (transform.position.y - followTarget.position.y) ;  
		return Mathf.Abs(transform.position.y - followTarget.position.y) > yMargin;
	}


	void FixedUpdate()
	{
		// ChickController.Explode sets followTarget to null, which freezes the camera here.
		if (followTarget != null && staticZone != null) {
			TrackPlayerBoundingBox();
		}
	}
	
	void TrackPlayerBoundingBox ()
	{	
		var targetX = transform.position.x;
		var targetY = transform.position.y;

		targetY = Mathf.Lerp(transform.position.y, staticZone.transform.position.y + staticZone.center.y, ySmooth * Time.deltaTime);
		// Inside FixedUpdate, Time.deltaTime returns the fixed step. With xSmooth 8 and a 0.02 s
		// step, the camera closes 16% of the remaining gap each step.
		targetX = Mathf.Lerp(transform.position.x, staticZone.transform.position.x, xSmooth * Time.deltaTime);
		targetY = Mathf.Lerp(transform.position.y, staticZone.transform.position.y, ySmooth * Time.deltaTime);

		transform.position = new Vector3(targetX, targetY, transform.position.z);

		// While the target stays inside the zone, the zone does not move, so the camera settles on
		// the zone's position.
		if (staticZone.bounds.Contains (followTarget.position)) {
			return; 
		}
		Vector3 targetPos = staticZone.transform.position;

		// Once the target is outside the zone, the zone's x always jumps to the target's x. Its y
		// moves only when the target has left the zone vertically, so a purely sideways exit keeps
		// the camera height.
		targetPos.x = followTarget.transform.position.x;
		if (followTarget.position.y > staticZone.bounds.max.y || followTarget.position.y < staticZone.bounds.min.y) 
		{
			targetPos.y = followTarget.transform.position.y;
		}
		staticZone.transform.position = targetPos;
	}
	
	void TrackPlayer()
	{
		var targetX = transform.position.x;
		var targetY = transform.position.y;
		
		if(CheckXMargin())
		{
			// X follows only when the target is at or ahead of the camera, so this path never
			// scrolls left. Y follows in both directions. Both are then clamped to minXAndY and
			// maxXAndY.
			if(followTarget.position.x >= transform.position.x)
			{
				targetX = Mathf.Lerp(transform.position.x, followTarget.position.x, xSmooth * Time.deltaTime);
			}
		}
		// If the player has moved beyond the y margin...
		if(CheckYMargin())
		{
			targetY = Mathf.Lerp(transform.position.y, followTarget.position.y, ySmooth * Time.deltaTime);
		}
		
		// The target x and y coordinates should not be larger than the maximum or smaller than the minimum.
		targetX = Mathf.Clamp(targetX, minXAndY.x, maxXAndY.x);
		targetY = Mathf.Clamp(targetY, minXAndY.y, maxXAndY.y);	
		
		transform.position = new Vector3(targetX, targetY, transform.position.z);
	}
}
