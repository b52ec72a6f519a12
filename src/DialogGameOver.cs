using UnityEngine;

/// <summary>
/// Shows the score at game over and keeps the best score; its button leads back to the menu.
/// </summary>
public class DialogGameOver : MonoBehaviour {

    public UILabel txtScore;
    private string KeyHighScore = "KeyHighScore";
    Menu mMenu;

    void Awake() {
        mMenu = FindObjectOfType<Menu>();
    }

    public void showDialog(int score) {
        this.GetComponent<TweenScale>().PlayForward();
        txtScore.text = "" + score;
        if (score > PlayerPrefs.GetInt(KeyHighScore, 0)) {
            PlayerPrefs.SetInt(KeyHighScore, score);
        }
    }

    public void okClick() {
        this.GetComponent<TweenScale>().PlayReverse();
        mMenu.showMenu();
    }

}
