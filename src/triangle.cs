using UnityEngine;

public class triangle : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    // Spins by fixed degrees per frame, so speed depends on frame rate.
	    transform.Rotate(1,2,3);	
	}
}
