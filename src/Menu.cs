/*
 * Runs the main menu overlay. Showing it turns on the banner and music, clears any balls,
 * deactivates gameplay and plays the alpha tweens forward; hiding it reverses the banner, music
 * and menu tween. The Play and Score buttons only set a pending flag and hide the menu. When the
 * tween finishes, its callback starts a new game or opens the high scores. Button handlers do
 * nothing while the exit dialog is up, and Escape opens that dialog only while the menu shows.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	public GamePlay gamePlay;
    public HighScores mHighScores;
    ManagerBall mManagerBall;
    public GameObject mScoreLevel;
    DialogExit mDialogExit;

    /// <summary>
    /// Static, so Admob, KillItem, Player and other scripts can read it. It starts true because the
    /// scene opens on the menu, which is why Admob creates the banner in Start.
    /// </summary>
    public static bool isShow = true;
    TweenAlpha mTweenAlpha;
    /// <summary>
    /// Pending button choices, acted on only when the menu tween finishes.
    /// </summary>
    bool isClickPlay = false;
    bool isClickScore = false;

    public AudioSource mAudioMenu;
    public ManagerTextStartGame mManagerTextStartGame;

    Admob mAdmob;

	void Awake () {
        mHighScores = FindObjectOfType<HighScores>();
        mDialogExit = FindObjectOfType<DialogExit>();
        mAdmob = FindObjectOfType<Admob>();
	}

	void Start () {
        
        mTweenAlpha = GetComponent<TweenAlpha>();
        // Menu actions are deferred to this callback so the game or high scores open only after
        // the tween ends.
        EventDelegate.Add(mTweenAlpha.onFinished, onFinishedTweenAlpha);
	}
	
	void Update () {
	    if (Input.GetKeyDown(KeyCode.Escape) && isShow == true) {
            mDialogExit.showDialog();
        }
	}

    public void playClick() {
        // Clicks behind an open exit dialog are ignored.
        if (mDialogExit.getIsShow()) return;
        isClickPlay = true;
        hideMenu();
    }

    public void scoreClick() {
        if (mDialogExit.getIsShow()) return;
        isClickScore = true;
        hideMenu();
    }

    public void Rate() {
        if (mDialogExit.getIsShow()) return;
        Application.OpenURL(Config.URL_RATE);
    }

    public void FaceBook() {
        if (mDialogExit.getIsShow()) return;
        Application.OpenURL(Config.URL_MORE);
    }

    /// <summary>
    /// The isShow guard makes repeated calls harmless. Any balls still present are cleared before
    /// the menu returns.
    /// </summary>
    public void showMenu() {
        if (!isShow) {
            isShow = true;
            mAdmob.showBannerView();
            mAudioMenu.Play();

            mManagerBall = FindObjectOfType<ManagerBall>();
            if (mManagerBall != null) {
                mManagerBall.clearAllBall();
            }

            mManagerTextStartGame.hide();
            
            mTweenAlpha.PlayForward();
            if(isShow == true) {
                gamePlay.gameObject.SetActive(false);
                mScoreLevel.GetComponent<TweenAlpha>().PlayForward();
            }

            
        }
    }

    public void hideMenu() {
        if (isShow) {
            isShow = false;
            mAdmob.hideBannerView();
            mAudioMenu.Stop();
            mTweenAlpha.PlayReverse();
        }
    }

    /// <summary>
    /// Only a pending Play or Score click acts here. A tween that ends after showMenu finds both
    /// flags false and does nothing. Each flag is cleared first, so a later tween end does not
    /// repeat the action.
    /// </summary>
    public void onFinishedTweenAlpha() {
        if (isClickPlay == true) {
            isClickPlay = false;
            gamePlay.gameObject.SetActive(true);
            gamePlay.newGame();
            mScoreLevel.GetComponent<TweenAlpha>().PlayReverse();
            // Restores normal time; MovePlayer ignores input while timeScale is 0.
            Time.timeScale = 1;
        }

        if (isClickScore == true) {
            isClickScore = false;
            mHighScores.showDialog();
        }
    }
}
