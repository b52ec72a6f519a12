using UnityEngine;

/// <summary>
/// Asks whether to quit; shows and hides with its TweenScale.
/// </summary>
public class DialogExit : MonoBehaviour {

    bool isShow = false;

    public void showDialog() {
        isShow = true;
        this.GetComponent<TweenScale>().PlayForward();
    }

    public bool getIsShow() {
        return isShow;
    }

    public void yesClick() {
        Application.Quit();
    }

    public void noClick() {
        isShow = false;
        this.GetComponent<TweenScale>().PlayReverse();
    }

}
