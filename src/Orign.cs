/*
 * Holds the shared game state in the static gamestate, where 0 means waiting, 1 playing and 10
 * over. Every other script reads this value. Each click while playing queues a 120-degree turn,
 * advances triangleColour through 0, 1, 2 and plays clip 0. FixedUpdate spends the queued turn at
 * speed degrees per step. Dropball calls BallCollisionDetected: a matching type adds a point and
 * saves both score and best to PlayerPrefs, and a mismatch plays clip 2 and sets the state to 10.
 * The object needs an AudioSource and at least three clips.
 */
using UnityEngine;

public class Orign : MonoBehaviour {

    public float speed;
    public int triangleColour;
    float rotationSteps;
    int score;
    public static int gamestate;
    public GameObject gameover;
    public TextMesh socreLabel;
    public TextMesh bestscore;
    public AudioClip[] teleportSound;
    float gameovertimer;
    // Use this for initialization
    void Start()
    {
        score = 0;
        triangleColour = 0;
        gamestate = 0;
        socreLabel.text = score.ToString();
        gameovertimer = 0;
    }

	
	// Update is called once per frame
	void Update () 
    {
		// Waits for the losing clip to finish before reloading the scene.
		if (gamestate == 10 && !GetComponent<AudioSource> ().isPlaying) {
            GameOver ();
        }
        if (gamestate == 10 || gamestate == 0 )
        {
            
            return;
           
        }


        if (Input.GetMouseButtonDown(0))
        {
            if (gamestate == 0)
            {
                gamestate = 1;
                this.socreLabel.gameObject.SetActive(true);
                this.gameover.SetActive(false);

            }

            // With speed 10 this queues 12 steps of 10 degrees, exactly 120. With speed 7 it
            // queues 17.14, so the loop in FixedUpdate runs 18 steps (126 degrees) and carries
            // -0.86 into the next click.
            rotationSteps = rotationSteps + 120/this.speed;

            triangleColourChange();
            GetComponent<AudioSource>().clip = teleportSound[0];
            GetComponent<AudioSource>().Play();
        }

       
        // Keeps the score label visible on every playing frame, even if something hid it.
        if(!this.socreLabel.gameObject.activeSelf)
        {
            this.socreLabel.gameObject.SetActive(true);
        }


        


    }

    void FixedUpdate()
    {
        if (rotationSteps>0)
        {
            // Rotation runs in FixedUpdate, so a turn takes a fixed number of physics steps
            // whatever the frame rate.
            transform.Rotate(0,0,this.speed);
            rotationSteps--;

        }
    }

    void triangleColourChange ()
    {

        triangleColour ++;
        if (triangleColour >= 3)
        {
            triangleColour = 0;
        } 
    
    
    }

    public void BallCollisionDetected(int balltype)
    {
		if(gamestate == 10 || gamestate == 0)
        {
            return;
        }

        if (balltype == triangleColour)
        {
            score++;
            // The saved score also sets the fall speed of new balls in Dropball.
            PlayerPrefs.SetInt("score", score);
            
            socreLabel.text = score.ToString();
            if(PlayerPrefs.GetInt("best", 0) < score)
            {
                PlayerPrefs.SetInt("best", score);
            }
            GetComponent<AudioSource>().clip = teleportSound[1];
            GetComponent<AudioSource>().Play();
        }
        else
        {
            GetComponent<AudioSource>().clip = teleportSound[2];
            GetComponent<AudioSource>().Play();
                // From now on Update and this method stop taking input, and Dropball and
                // Mainhandler stop.
                gamestate = 10;
           
            
        }

    }

    void GameOver()
    {
        Debug.Log("gameoer");
		Application.LoadLevel ("GamePlay");
    }
}
