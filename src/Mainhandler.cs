/*
 * Spawns balls on a timer while the game is running and quits the application on Escape. The delay
 * between spawns shrinks as the number in the score label grows, with a floor of 0.7 seconds. No
 * ball is spawned while Orign.gamestate is 0 or 10. The remaining methods are not called within
 * these files: they open store pages or toggle global volume, and private methods like these can
 * be reached through SendMessage, as ActionBtn does.
 */
using UnityEngine;

public class Mainhandler : MonoBehaviour {



    public int randomBallGeneration;
    public Transform [] balls;

    public int increaseSpeed;
    float elapsed;
    public float newballtime;
    int time;
    public TextMesh scorelabel;
    public Texture btnTexture;
    // Use this for initialization
    void Start () {

        increaseSpeed = 0;
    }
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
        if(Orign.gamestate == 10 || Orign.gamestate == 0)
        {
            return;
        }
      

        
        elapsed += Time.deltaTime ;
        // The score label must hold a number, which Orign writes on Start and on every point, or
        // float.Parse throws. For example, a score of 10 gives 0.9 s, and every score from 30 up
        // is clamped to 0.7 s.
        float interval = 1.0f - (float.Parse (this.scorelabel.text)*0.01f);
        if (interval < 0.7) {
            interval = 0.7f;
        }
        if (elapsed > interval) {
            SpawnBall ();
            // Resetting to zero, instead of subtracting the interval, drops any time that ran past
            // the interval.
            elapsed = 0;
        }


	}

    void SpawnBall() {
        // The integer overload excludes the upper bound, so the index is 0 to 2 and balls needs at
        // least three entries.
        randomBallGeneration = Random.Range(0, 3);
        Instantiate(balls[randomBallGeneration], new Vector3(0, 6,1), Quaternion.identity);




    }

    void MoreGames() {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");

    }

    void RateGame() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.zalvirio.three.edges");
    }

    void SoundButoon() {
        // A stored 1 means sound is on. Because the default is 0 when the key is missing, the
        // first call turns the volume up to 1.
        if (PlayerPrefs.GetInt ("audiolistener", 0) == 1) {
            Debug.Log (" we muted sound");
            PlayerPrefs.SetInt("audiolistener",0);
            AudioListener.volume = 0;

        } else {
            PlayerPrefs.SetInt ("audiolistener", 1);
            AudioListener.volume =1;
            Debug.Log (" we maximize sound....");

        }

    }

}
