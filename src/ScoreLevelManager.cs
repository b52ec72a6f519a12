/*
 * Holds the running score and shows it, and the level number, on two UILabels. addScore updates
 * the label at once, and resetText sets the score to 0 and the level to 1.
 */
using UnityEngine;

public class ScoreLevelManager : MonoBehaviour {

    public UILabel txtScore;
    public UILabel txtLevel;

    int score;

	void Start () {
        resetText();
	}
	
	void Update () {
	    
	}

    public void addScore(int scoreAdd) {
        score += scoreAdd;
        txtScore.text = "" + score;
    }

    public void showLevel(int level) {
        txtLevel.text = "" + level;
    }

    public void resetText() {
        score = 0;
        txtScore.text = "" + score;
        txtLevel.text = "1";
    }

    public int getScore() {
        return score;
    }

}
