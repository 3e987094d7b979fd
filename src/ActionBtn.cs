/*
 * Turns a sprite object into a clickable button driven by Unity mouse events. Pressing shows the
 * activated sprite, or shrinks the object by 1/1.1 when there is no activated sprite. Releasing
 * over the button restores the normal sprite or the starting scale, plays the optional clip, and
 * then loads a level or messages a target object. Moving the pointer off restores the normal look.
 * When dontreturnnormalstate is set, a press only shrinks the button and each release toggles the
 * sprite, so the button keeps its chosen look.
 */
using UnityEngine;

public class ActionBtn : MonoBehaviour
{
	public Sprite normal; //normal image
	public Sprite actived; // actived image

	public bool dontreturnnormalstate;
	public string levelName; //game level to load

	public GameObject targetobject; //object to receive message
	public string methodname;  //method to call

	public AudioClip sfxButton;  //button sounds

	//private area
	private SpriteRenderer spriteRenderer;
	/// <summary>
	/// Taken in Start, so it holds the scale from before any press. Each restore sets this value
	/// instead of multiplying by 1.1 again, which keeps repeated presses from drifting.
	/// </summary>
	private Vector3 initialscale;
	private bool showingActived;
	private bool ready;

	// Use this for initialization
	void Start ()
	{
		spriteRenderer = GetComponent<Renderer> () as SpriteRenderer;
		initialscale = transform.localScale;
	}
	
	void OnMouseDown ()
	{
		if (actived != null) {
			if (dontreturnnormalstate) {
				DontReturnToNormalState ();

			} else {
				spriteRenderer.sprite = actived;

			}
		} else {
			// Shrink feedback: a scale of 1 becomes about 0.909 until release or exit puts
			// initialscale back.
			transform.localScale = new Vector3 (transform.localScale.x / 1.1f, transform.localScale.y / 1.1f, transform.localScale.z / 1.1f);
		}
    }
    void PlaySound() {
        if (sfxButton != null) {
            AudioSource.PlayClipAtPoint(sfxButton, transform.position);
        }
    }

	void DontReturnToNormalState ()
	{
		transform.localScale = new Vector3 (transform.localScale.x / 1.1f, transform.localScale.y / 1.1f, transform.localScale.z / 1.1f);

	}

	/// <summary>
	/// Toggle mode: each release flips between the two sprites using showingActived, which starts
	/// false.
	/// </summary>
	void DontReturnToNormalStateUp ()
	{ 
		transform.localScale = initialscale;
		if (normal != null && showingActived) {
			spriteRenderer.sprite = normal;
			showingActived = !showingActived;
		} else if (actived != null && !showingActived) {
			spriteRenderer.sprite = actived;
			showingActived = !showingActived;
		}
		PlaySound();

		
	}


	void DontReturnToNormalStateOut ()
	{
		transform.localScale = initialscale;
	
	}

	/// <summary>
	/// Unity calls this only when the release happens over the same collider that was pressed.
	/// </summary>
	void OnMouseUpAsButton ()
	{
		
		if (normal != null) {
			if (dontreturnnormalstate) {
				DontReturnToNormalStateUp ();
			} else {
				spriteRenderer.sprite = normal;
                PlaySound();
            }
		} else {
			transform.localScale = initialscale;
		    PlaySound();


        }
		// A non-empty level name takes precedence, so the target object is messaged only when
		// levelName is empty.
		if (levelName != string.Empty) {
			Application.LoadLevel (levelName);

		} else if (targetobject != null) {
            // SendMessage looks up methodname on every MonoBehaviour attached to targetobject, and
            // private methods count too.
            targetobject.SendMessage (methodname);

		}
    }

	void OnMouseExit ()
	{
		// In toggle mode only the scale is reset here, so the sprite chosen by the last release
		// stays on screen.
		if (normal != null) {
			if (dontreturnnormalstate) {
				DontReturnToNormalStateOut ();
			} else {
				spriteRenderer.sprite = normal;
			}
		} else {
			transform.localScale = initialscale;
		}

	}
}
