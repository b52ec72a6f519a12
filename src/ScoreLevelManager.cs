using UnityEngine;

/// <summary>
/// Keeps the score and shows the score and level in NGUI labels.
/// </summary>
public class ScoreLevelManager : MonoBehaviour {

    public UILabel txtScore;
    public UILabel txtLevel;

    int socre;

	void Start () {
        resetText();
	}
	
	void Update () {
	    
	}

    public void addScore(int scoreAdd) {
        socre += scoreAdd;
        txtScore.text = "" + socre;
    }

    public void showLevel(int level) {
        txtLevel.text = "" + level;
    }

    /// <summary>
    /// Zeroes the score and sets the level label back to 1.
    /// </summary>
    public void resetText() {
        socre = 0;
        txtScore.text = "" + socre;
        txtLevel.text = "1";
    }

    public int getScore() {
        return socre;
    }

}
