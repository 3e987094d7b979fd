/*
 * Makes an object's material slowly fade in and out, looping forever.
 */
using UnityEngine;

public class colorblink : MonoBehaviour {
	bool rising;
	bool minthreshold;
	float targetAlpha;
	float alpha;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Only alpha is replaced, and the current RGB is kept. Renderer.material gives this
		// renderer its own material copy.
		GetComponent<Renderer> ().material.color = new Vector4 (
			GetComponent<Renderer>().material.color.r, 
			GetComponent<Renderer>().material.color.g,
			GetComponent<Renderer>().material.color.b,
			alpha);
		// Lerp nears its target but never reaches it, so the 0.1 and 0.9 thresholds flip
		// direction. Starting from alpha 0 with rising false, the first frame picks target 1.
		if (alpha>0.9f&&rising) {
			targetAlpha = 0;
			rising = false;
		} else if (alpha<0.1f&&!rising) {
			targetAlpha = 1;
			rising = true;
		}
		alpha = Mathf.Lerp (alpha, targetAlpha, Time.deltaTime*2);
	}
}
