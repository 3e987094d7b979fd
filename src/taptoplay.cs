using UnityEngine;

public class taptoplay : MonoBehaviour {
    float timecount;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // The collider turns on after 2 seconds, so early taps do nothing.
        timecount += Time.deltaTime;
        if (timecount > 2)
        {
            GetComponent<Collider>().enabled = true;

        }
	}

    void OnMouseDown()
    {
        // Starts play and resets the saved score, which also resets ball speed.
        Orign.gamestate = 1;
        this.transform.parent.gameObject.SetActive(false);
        PlayerPrefs.SetInt("score", 0);


    }
}
