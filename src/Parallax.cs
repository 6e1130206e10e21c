using UnityEngine;

public class Parallax : MonoBehaviour {
	
	public Transform referencePoint; //Decor object's reference point.
	private MeshRenderer meshRenderer;
	public float scrollRatio = 1f;     // decor's scroll speed
	public float timeRatio = 0.5f;
	
	
	//Private Variable Reference
	private Vector2 vOffset = new Vector2 ();
	
	
	//Initial State
	void Awake () {
		// Fetching and storing the Mesh renderer.
		meshRenderer = GetComponent<MeshRenderer>();
	}
	
	/// <summary>
	/// Time keeps the decor drifting while referencePoint is still; C# % keeps the sign, so
	/// negative inputs give offsets in (-1,0].
	/// </summary>
	void Update () {
		//setting up offset for x	
		//Modulo by 1 prevents overflow of vOffset.x
		vOffset.x = (referencePoint.position.x + Time.time * timeRatio)* scrollRatio % 1;
		//Set Material texure offset with vOffset.x
		//_MainTex standard shader in unity.
		meshRenderer.material.SetTextureOffset("_MainTex", vOffset);
	}
}
