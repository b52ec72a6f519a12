using UnityEngine;

/// <summary>
/// Shows the best score; its button leads back to the menu.
/// </summary>
public class HighScores : MonoBehaviour {

    public UILabel txtScore;
    private string KeyHighScore = "KeyHighScore";
    Menu mMenu;

    void Awake() {
        mMenu = FindObjectOfType<Menu>();
    }

    public void showDialog() {
        this.GetComponent<TweenScale>().PlayForward();
        txtScore.text = "" + PlayerPrefs.GetInt(KeyHighScore, 0);
    }

    public void okClick() {
        this.GetComponent<TweenScale>().PlayReverse();
        mMenu.showMenu();
    }

}
