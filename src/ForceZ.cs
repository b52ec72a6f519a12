using UnityEngine;

/// <summary>
/// Spins its body at -360 degrees per second, one clockwise turn each second.
/// </summary>
public class ForceZ : MonoBehaviour {

	public int forceZ = 1;

	// Use this for initialization
	void Start () {
		this.GetComponent<Rigidbody2D>().angularVelocity = -360;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
