using UnityEngine;

/// <summary>
/// Shows the scores saved in PlayerPrefs each time the panel is enabled.
/// </summary>
public class gameover : MonoBehaviour {
    public TextMesh bestscore;
    public TextMesh score;
    public TextMesh scorelbl;

    // Use this for initialization
    void Start() {

    }
    void OnEnable() {

        this.bestscore.text = "BestScore    " + PlayerPrefs.GetInt("best",0).ToString();
        this.score.text = "Score    " + PlayerPrefs.GetInt("score",0).ToString();

    }
    // Update is called once per frame
    void Update() {

    }
}
