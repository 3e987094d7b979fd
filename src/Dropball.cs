/*
 * A falling ball moves down at a speed set by the last saved score. It reports its balltype to the
 * Orign object once it passes y = -2, and destroys itself below y = -2.65 or as soon as gamestate
 * becomes 10.
 */
using UnityEngine;

public class Dropball : MonoBehaviour {

    public int dropDown;
    public int balltype;
    public bool collionDetected;
    float speed;
	// Use this for initialization
	void Start () {
        dropDown = 0;
        collionDetected = false;
        // Speed grows with score, for example a score of 12 gives 5 + 4 = 9 units per second, and
        // every score from 30 up is capped at 15.
        speed = 5 + PlayerPrefs.GetInt("score", 0)/3f ;
        if(speed>15)
        {
            speed = 15;
        }
    }
	
	// Update is called once per frame
	void Update () 
	{

	    
		if (Orign.gamestate == 10) {
			Destroy (this.gameObject);
		}

        transform.Translate(0, -Time.deltaTime*speed, 0);
		dropDown--;

     

		if(transform.position.y<-2 && !collionDetected)
        {
			GameObject.Find ("Orign").GetComponent<Orign> ().BallCollisionDetected (balltype);
            // The flag limits each ball to a single report, even though it stays below -2 for
            // several frames before it is destroyed.
            collionDetected = true;
        }

		if (transform.position.y < -2.65) {
			Destroy (this.gameObject);
		}

      
    }



}
