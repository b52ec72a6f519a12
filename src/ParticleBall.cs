/*
 * Empty MonoBehaviour; attaching it adds no behaviour.
 */
using UnityEngine;

public class ParticleBall : MonoBehaviour {

	void Start () {
	    
	}
	
	void Update () {
	    
	}
}
