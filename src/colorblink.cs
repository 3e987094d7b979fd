using UnityEngine;

/// <summary>
/// Fades the material alpha back and forth between about 0.1 and 0.9.
/// </summary>
public class colorblink : MonoBehaviour {
	bool maxthreshhold;
	bool minthreshold;
	float colorvalue;
	float currentvalue;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Reads and writes material, which gives this renderer its own material copy.
		GetComponent<Renderer> ().material.color = new Vector4 (
			GetComponent<Renderer>().material.color.r, 
			GetComponent<Renderer>().material.color.g,
			GetComponent<Renderer>().material.color.b,
			currentvalue);
		if (currentvalue>0.9f&&maxthreshhold) {
			colorvalue = 0;
			maxthreshhold = false;
		} else if (currentvalue<0.1f&&!maxthreshhold) {
			colorvalue = 1;
			maxthreshhold = true;
		}
		// Eases towards the target at rate 2 per second, so the turning thresholds sit inside 0
		// and 1.
		currentvalue = Mathf.Lerp (currentvalue, colorvalue, Time.deltaTime*2);
	}
}
