/*
 * Drives the player chick. Start takes the Rigidbody2D from this object or a parent, loads the
 * current profile skin from Resources under skinHolder, and hands the body to the skin's
 * EyesManager. Each physics step, input applies torque; until the first input, rotation is eased
 * back to 0. Explode turns the chick into a one-time ragdoll, detaches the pogo stick, hides the
 * limbs and raises ChickExploded. The static console commands store tuning values in
 * NaN-initialised statics, and ReadCUDLRValues reapplies them at the end of Start.
 */
using System;
using UnityEngine;
using DG.Tweening;
using CUDLR;
using Console = CUDLR.Console;


public class ChickController : MonoBehaviour {
    public InputController inputs;
    /// <summary>
    /// Null until Start runs. Every other member here that uses it must run after Start.
    /// </summary>
    public Rigidbody2D rBody { get; private set; }
	/// <summary>
	/// Plain Action field. BoomChick and KnightChick add handlers and remove them inside the
	/// handler.
	/// </summary>
	public Action ChickExploded;
    public Transform skinHolder;
    public float tiltSpeed = 10;

    bool exploded;
    GameObject skin;

    // Auto counterBalance
    public bool autoStabilize;
    public Vector2 CenterOfMass;

	PogoSkinVO vo;

    void Start () {    
        rBody = GetComponentInParent<Rigidbody2D>();
        rBody.centerOfMass = CenterOfMass;

        vo = PogoChickManager.Instance.model.GetSkin(PogoChickManager.Instance.model.profile.CurrentSkinId);
        
        // The Resources path comes from the skin's PrefabName. The prefab needs an EyesManager,
        // because the code below calls it without a null check.
        skin = Instantiate(Resources.Load("Prefabs/Skins/" + vo.PrefabName)) as GameObject;
        skin.transform.SetParent (skinHolder, true);
        skin.transform.localPosition = Vector3.zero;
        skin.transform.localRotation = Quaternion.identity;
        // The "Visual" name is what the GameObject.Find paths in Explode look for.
        skin.name = "Visual";
        skin.GetComponent<EyesManager>().rBody = rBody;

        // Overrides any inspector value, so stabilisation is always on at spawn.
        autoStabilize = true;

        ReadCUDLRValues();
    }  

	public void PlayJumpSFX()
	{
		// A null or empty PogoSFX falls back to the default jump sound.
		if (vo.PogoSFX == null || vo.PogoSFX == string.Empty) {
			AudioPlayer.PlaySound("pg_chickenjump");
		} else {
			
			AudioPlayer.PlaySound(vo.PogoSFX);
		}
	}

    void FixedUpdate () {

        // Any nonzero input turns stabilisation off. Nothing in this class turns it back on after
        // Start.
        if (inputs.Direction != 0) {
            autoStabilize = false;
            // The sign is negated, so Direction +1 gives negative torque. With tiltSpeed 10 and a
            // 0.02 s step, that is -0.2 per step.
            rBody.AddTorque(-inputs.Direction * Time.fixedDeltaTime * tiltSpeed);
        }

        if (autoStabilize) {
            // At a 0.02 s step, t is 0.3, so 30% of the remaining angle is removed each step.
            rBody.rotation = Mathf.Lerp(rBody.rotation, 0, Time.fixedDeltaTime * 15);
        }
    }

	public void Explode() {

		// The flag makes repeat calls do nothing. ChickBody calls this on every collision.
		if (!exploded) {

			AudioPlayer.PlaySound("SFX_CRASH");
			AudioPlayer.PlaySound("pg_chickendeath");

			// Stops CamScroll from tracking.
			Camera.main.GetComponent<CamScroll> ().followTarget = null;
			rBody.centerOfMass = new Vector2 (-0.005f, 0.429f);
			rBody.angularDrag = 0;
			rBody.drag = 0;
			rBody.mass = 100;

			exploded = true;
            
			PogoStick stick = GetComponentInChildren<PogoStick> ();
			stick.IgnoreAngleDeadZone = false;
            // Unparenting keeps the world pose, so the stick can fall on its own once it gets a
            // Rigidbody2D.
            stick.gameObject.transform.parent = null;
			
            GameObject pogoStick = GameObject.Find ("SkinHolder/Visual/pogo_stick");
            GameObject pogoBase = GameObject.Find ("SkinHolder/Visual/pogo_base");

            // Shifts the detached stick back by its pogo_stick visual's local offset, rotated by
            // the stick's rotation, before the visual is reparented under it.
            stick.gameObject.transform.localPosition = stick.gameObject.transform.localPosition - stick.gameObject.transform.rotation * pogoStick.transform.localPosition;

            // The base goes under the stick visual, and the visual goes under the stick object, so
            // all of them fall with the new body.
            pogoBase.transform.parent = pogoStick.transform;
            pogoStick.transform.parent = stick.gameObject.transform;

            Rigidbody2D stickBody = stick.gameObject.AddComponent<Rigidbody2D>();
            // Force of 70 along the stick's own downward axis.
            stickBody.AddForce(stickBody.transform.rotation * new Vector2(0,-70f));
            // As a trigger, the falling stick no longer pushes against other colliders.
            stick.gameObject.GetComponent<CircleCollider2D> ().isTrigger = true;

			// GameObject.Find returns only active objects. A missing or inactive limb gives null,
			// and SetActive on it throws.
			GameObject.Find("Visual/arm_left").SetActive(false);
			GameObject.Find("Visual/arm_right").SetActive(false);
			GameObject.Find("Visual/top_leg_left").SetActive(false);
			GameObject.Find("Visual/top_leg_right").SetActive(false);
			GameObject.Find("Visual/leg_left").SetActive(false);
			GameObject.Find("Visual/leg_right").SetActive(false);
			GameObject.Find("Visual/foot_left").SetActive(false);
			GameObject.Find("Visual/foot_right").SetActive(false);

			skin.GetComponent<EyesManager>().SetDead();
			// Stops InputController's Update, so no further input is read.
			inputs.enabled = false;
            
			// DOTween shake: 0.5 s duration, 0.05 strength, vibrato 20, randomness 90, no
			// snapping.
			Camera.main.transform.DOShakePosition (0.5f, 0.05f, 20, 90, false);

			// Raised last, after the ragdoll setup is complete.
			OnChickExploded ();
		}
	}

	void OnChickExploded()
	{
		// Null when nothing is subscribed.
		if (ChickExploded != null) {
			ChickExploded();
		}
	}

	// CUDLR DEBUG

	static float CUDLR_tiltSpeed = float.NaN;
	/// <summary>
	/// NaN means "not set by console". Statics outlive the chick, so a later chick picks the values
	/// up in ReadCUDLRValues.
	/// </summary>
	static float CUDLR_mass = float.NaN;
	static float CUDLR_drag = float.NaN;
	static float CUDLR_angularDrag = float.NaN;
	static float CUDLR_gravityScale = float.NaN;

	[Command("chick_info", "prints infos for the chick", true)]
	public static void GetChickInfo(string[] args)
	{
		// Needs a ChickController in the scene; otherwise cc is null and the log line throws.
		ChickController cc = UnityEngine.Object.FindObjectOfType<ChickController>();
		Console.Log("Chick infos: \n\tTiltSpeed: " + cc.tiltSpeed 
			+ "\n\tMass: " + cc.GetComponent<Rigidbody2D>().mass 
			+ "\n\tLinearDrag: " + cc.GetComponent<Rigidbody2D>().drag 
			+ "\n\tAngularDrag: " + cc.GetComponent<Rigidbody2D>().angularDrag 
			+ "\n\tGravityScale: " + cc.GetComponent<Rigidbody2D>().gravityScale);
	}

	[Command("chick_tilt", "sets tilt speed for the chick", true)]
	public static void SetTiltSpeed(string[] args)
	{
		// With no argument it prints usage and changes nothing. The other setters follow the same
		// pattern.
		if (args.Length < 1) {
			Console.Log ("expected : float tilt speed");
			return;
		}

		ChickController cc = UnityEngine.Object.FindObjectOfType<ChickController>();
		// float.Parse throws on non-numeric text and uses the current culture's decimal separator.
		// The parsed value is kept in the static before it is applied.
		CUDLR_tiltSpeed = float.Parse(args[0]);
		cc.tiltSpeed = CUDLR_tiltSpeed;

	}

	[Command("chick_mass", "sets mass for the chick", true)]
	public static void SetMass(string[] args)
	{
		if (args.Length < 1) {
			Console.Log ("expected : float mass");
			return;
		}

		ChickController cc = UnityEngine.Object.FindObjectOfType<ChickController>();
		CUDLR_mass = float.Parse(args[0]);
		cc.GetComponent<Rigidbody2D>().mass = CUDLR_mass;
	}

	[Command("chick_linear_drag", "sets linear drag for the chick", true)]
	public static void SetLinearDrag(string[] args)
	{
		if (args.Length < 1) {
			Console.Log ("expected : float linear drag");
			return;
		}

		ChickController cc = UnityEngine.Object.FindObjectOfType<ChickController>();
		CUDLR_drag = float.Parse(args[0]);
		cc.GetComponent<Rigidbody2D>().drag = CUDLR_drag;
	}

	[Command("chick_angular_drag", "sets angular drag for the chick", true)]
	public static void SetAngularDrag(string[] args)
	{
		if (args.Length < 1) {
			Console.Log ("expected : float angular drag");
			return;
		}

		ChickController cc = UnityEngine.Object.FindObjectOfType<ChickController>();
		CUDLR_angularDrag = float.Parse(args[0]);
		cc.GetComponent<Rigidbody2D>().angularDrag = CUDLR_angularDrag;
	}

	[Command("chick_gravity", "sets gravity scale for the chick", true)]
	public static void SetGravity(string[] args)
	{
		if (args.Length < 1) {
			Console.Log ("expected : float gravity scale");
			return;
		}

		ChickController cc = UnityEngine.Object.FindObjectOfType<ChickController>();
		CUDLR_gravityScale = float.Parse(args[0]);
		cc.GetComponent<Rigidbody2D>().gravityScale = CUDLR_gravityScale;
	}

	/// <summary>
	/// Applies only the values a console command has set, overriding the inspector and Start
	/// defaults.
	/// </summary>
	public void ReadCUDLRValues()
	{
		if (!float.IsNaN(CUDLR_tiltSpeed))
			this.tiltSpeed = CUDLR_tiltSpeed;
		if (!float.IsNaN(CUDLR_mass))
			this.GetComponent<Rigidbody2D>().mass = CUDLR_mass;
		if (!float.IsNaN(CUDLR_drag))
			this.GetComponent<Rigidbody2D>().drag = CUDLR_drag;
		if (!float.IsNaN(CUDLR_angularDrag))
			this.GetComponent<Rigidbody2D>().angularDrag = CUDLR_angularDrag;
		if (!float.IsNaN(CUDLR_gravityScale))
			this.GetComponent<Rigidbody2D>().gravityScale = CUDLR_gravityScale;
	}
}
