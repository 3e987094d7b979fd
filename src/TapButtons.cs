/*
 * Handles a press on a button whose tag picks the action. Tag "1" toggles global volume, stores
 * the choice under the "audiolistener" key and plays this object's own AudioSource when sound is
 * turned on. Tag "2" opens a web page, and every other tag only writes a log line.
 */
using UnityEngine;

public class TapButtons : MonoBehaviour {
    public int volumeMute;

	// Use this for initialization
	void Start () {
        volumeMute = 0;

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {

        if (this.gameObject.tag == "1")
        {
            // A stored 1 means sound is on, and the default 0 makes the first press turn sound on.
            if (PlayerPrefs.GetInt("audiolistener", 0) == 1)
            {
                Debug.Log(" we muted sound");
                PlayerPrefs.SetInt("audiolistener", 0);
                AudioListener.volume = 0;

            }
            else
            {
                PlayerPrefs.SetInt("audiolistener", 1);
                AudioListener.volume = 1;
                Debug.Log(" we maximize sound....");
                // This plays after the volume is set to 1, so the feedback sound can be heard.
                GetComponent<AudioSource>().Play();

            }
        }
        else if (this.gameObject.tag == "2")
        {
            Application.OpenURL("http://unity3d.com/");

        }
        else
        {
            Debug.Log("rating pressed");
        }
    } 
}
