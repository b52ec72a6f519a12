/*
 * Moves the paddle by dragging inside a collider named AreaTouchControll, only in the macOS editor
 * or on Android. It does nothing while the game is over, the level is complete or time is stopped.
 * Until the first release, the balls follow the paddle's x; that release hides the start text and
 * has ManagerBall launch them. A ball hit makes the paddle dip 0.1 and rise back after the frame
 * ends.
 */
using UnityEngine;
using System.Collections;

public class MovePlayer : MonoBehaviour {

    Vector3 positionStart;
    ManagerBall mManagerBall;
    Player mPlayer;

    Vector3 lastPosition = Vector3.zero;

    bool isTouchFirst = true;

    public ManagerTextStartGame mManagerTextStartGame;
    bool isTween = true;

    void Awake() {
        positionStart = transform.position;
        mManagerBall = FindObjectOfType<ManagerBall>();
        mPlayer = FindObjectOfType<Player>();
    }

    void Start () {
	
	}
	
	void Update () {

	    if (GamePlay.isGameOver == true || GamePlay.isCompletedLevel == true || Time.timeScale == 0) return;

	    if (Application.platform == RuntimePlatform.OSXEditor 
		    || Application.platform == RuntimePlatform.Android) {

			// A zero-length raycast at the pointer's world point finds the collider under it.
			RaycastHit2D hitTouchArea = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

			if (hitTouchArea.collider != null && hitTouchArea.collider.name == "AreaTouchControll") {
				if (Input.GetMouseButtonDown(0) == true) {
					lastPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					// On press, the paddle's x jumps straight to the pointer.
					transform.position = new Vector2(lastPosition.x, transform.position.y);
                    if (isTouchFirst == true) {
                        mManagerBall.updatePositionFollowPlayer(transform.position);
                    }
				} else if(Input.GetMouseButton(0) == true) {
					Vector3 positionNew = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					// While the button is held, the paddle moves by the pointer's x change since
					// the last frame, so it keeps its offset from the finger rather than snapping
					// to it.
					float t = positionNew.x - lastPosition.x;
					transform.position = new Vector2(transform.position.x + t , transform.position.y);
					lastPosition = positionNew;
                    if (isTouchFirst == true) {
                        mManagerBall.updatePositionFollowPlayer(transform.position);
                    }
				} else if (Input.GetMouseButtonUp(0) == true) {
					// Only the first release after a reset launches; later releases do nothing.
					if (isTouchFirst == true) {
                        isTouchFirst = false;
                        mManagerTextStartGame.hide();
                        mManagerBall.StartBallForFirst();
                    }
				}
			}	
		}
	}

    /// <summary>
    /// Returns the paddle to its start, re-arms the first-touch launch and restores the Player's
    /// width and fireball state.
    /// </summary>
    public void resetPosition() {
        transform.position = positionStart;
        isTouchFirst = true;
        mPlayer.reset();
    }

    public void tweenTransform() {
        // isTween blocks overlapping dips. A hit that arrives before the coroutine restores y is
        // ignored, so the paddle cannot drift downward.
        if (isTween == true) {
            isTween = false;
            transform.position = new Vector3(transform.position.x, transform.position.y - 0.1f, transform.position.z);       
            StartCoroutine(tweenTransformUp());
        }
    }

    IEnumerator tweenTransformUp() {
        yield return new WaitForEndOfFrame();
         this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 0.1f, this.transform.position.z);
         isTween = true;
    }

}
