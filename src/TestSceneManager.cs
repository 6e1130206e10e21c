/*
 * A MonoBehaviour whose Start is empty, so it does nothing at startup.
 */
using UnityEngine;

public class TestSceneManager : MonoBehaviour {
	
	void Start () {}
}
