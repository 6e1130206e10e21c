/*
 * While Enabled, polls arrow keys, joystick buttons 4 and 5, the horizontal axis past ±0.5, and
 * screen-half touches each frame, turning them into Direction -1, 0 or +1.
 */
using UnityEngine;

public class InputController : MonoBehaviour {

	float halfScreen;
	public float Direction;
	public bool Enabled;

	void Start () {
		// Computed once, so later screen-size changes are not reflected. A touch exactly on the
		// midline counts for neither side.
		halfScreen = Screen.width/2f;
	}
	

	void Update () {
		if (Enabled) {
			bool left = Input.GetKey (KeyCode.LeftArrow) || Input.GetKey (KeyCode.JoystickButton4);
			bool right = Input.GetKey (KeyCode.RightArrow) || Input.GetKey (KeyCode.JoystickButton5);

			if(Input.GetAxis("Horizontal") > 0.5f) {
				right = true;
			} else 
			if(Input.GetAxis("Horizontal") < -0.5f) {
				left = true;
			}

			for (int i=0; i<Input.touches.Length; ++i)
			{
				if (Input.touches [i].position.x < halfScreen) {
					left = true;
				}

				if (Input.touches [i].position.x > halfScreen) {
					right = true;
				}

			}

			if (left && right)
			{
				// When both sides are pressed, Direction keeps its previous value instead of
				// resetting to 0.
				return;
			}
		    
			Direction = 0;
			if (left) {
				Direction--;				
			}

			if (right) {
				Direction = 1;					
			}
		}
	}
}
