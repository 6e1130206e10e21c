using UnityEngine;

/// <summary>
/// The chick's stick: when its collider lands, it jumps its body along the stick, unless the
/// angle dead zone applies.
/// </summary>
public class PogoStick : MonoBehaviour
{
	public bool IgnoreAngleDeadZone;
	public float angleDeadZone = 60;
	public float jumpSpeed = 7;

	void OnCollisionEnter2D(Collision2D collision)
	{
		Rigidbody2D body = GetComponentInParent<Rigidbody2D>();
		if (!IgnoreAngleDeadZone && Mathf.Abs(body.rotation) > angleDeadZone)
		{
			return;
		}

		body.velocity = transform.rotation * new Vector3(0, jumpSpeed, 0);

		ChickController chick = GetComponentInParent<ChickController>();
		if (chick != null)
		{
			chick.PlayJumpSFX();
		}
	}
}
