/*
 * Drives one ball. It rests on the paddle, following the paddle's x, until a launch gives its
 * Rigidbody2D a push; after that, small random nudges keep it from crawling or bouncing in a fixed
 * line. Each collision spawns an explosion and, by target, plays a sound, damages or destroys a
 * brick, rolls for an item drop and has GamePlay check the level. On the bottom border it reports
 * to ManagerBall and, if that returns true, a life is lost and either the game ends or the ball
 * and paddle reset. A cloned trail waits far left until launch, then follows the ball.
 */
using UnityEngine;
using System.Collections;

public class MoveBall : MonoBehaviour {

	GamePlay mGamePlay;

	MovePlayer mMovePlayer;
    DialogGameOver mDialogGameOver;
    ScoreLevelManager mScoreLevelManager;

    /// <summary>
    /// Scales every push: direction × 0.04 × force. For example, with force 500 the upward launch
    /// (0, 1) becomes a force of (0, 20).
    /// </summary>
    public float force;

    /// <summary>
    /// Speed band. Below 7 the ball is nudged once checking is on, and a paddle hit at a speed
    /// outside 7 to 9.5 gets a fresh upward push.
    /// </summary>
    float minSpeed = 7;
    float maxSpeed = 9.5f;
    Vector3 positionStart;
    public ParticleSystem mExplosion;
    public ParticleSystem ballParticleSystem;
    public ParticleSystem heathBrickGlassParticleSystem;

    ManagerAudionBall mManagerAudionBall;
    ManagerLife mManagerLife;
    ManagerBall mManagerBall;

	/// <summary>
	/// Count of consecutive wall or stone hits that left the ball at exactly the recorded y or x.
	/// checkY and checkX hold that recorded position.
	/// </summary>
	int demCheckY = 0;
	int demCheckX = 0;

    Vector2 checkY = Vector2.zero;
    Vector2 checkX = Vector2.zero;

    /// <summary>
    /// True while the ball waits on the paddle. The trail stays parked and startMove is allowed to
    /// launch.
    /// </summary>
    bool isStartMove = true;

    public GameObject ItemPlayerUp;
    public GameObject ItemPlayerDown;
    public GameObject ItemPlayerHeart;
    public GameObject ItemPlayerTriple;
    public GameObject ItemFireball;
    public GameObject ItemPlayer100;
    public GameObject ItemPlayer200;
    public GameObject ItemPlayer500;

    /// <summary>
    /// Off until 3 s after a launch, and cleared again by resetPosition.
    /// </summary>
    bool isCheckMinSpeed = false;

    void Awake() {
        // Saved so resetPosition can return to the start y and z; x always goes back to 0.
        positionStart = transform.position;

        mMovePlayer = FindObjectOfType<MovePlayer>();
        mDialogGameOver = FindObjectOfType<DialogGameOver>();
        mGamePlay = FindObjectOfType<GamePlay>();
        mScoreLevelManager = FindObjectOfType<ScoreLevelManager>();
        mManagerAudionBall = FindObjectOfType<ManagerAudionBall>();
        mManagerLife = FindObjectOfType<ManagerLife>();
        mManagerBall = FindObjectOfType<ManagerBall>();
    }

    void Start() {
        // Replaces the prefab reference with a scene clone parked at x = -1000 until the ball
        // launches.
        ballParticleSystem = Instantiate(ballParticleSystem, new Vector3(-1000, this.transform.position.y, this.transform.position.z), ballParticleSystem.transform.rotation);
    }

    IEnumerator startCheckMinSpeed() {
        yield return new WaitForSeconds(3);
        isCheckMinSpeed = true;
    }
    
	void FixedUpdate () {

        if (isStartMove == false) {
            // The trail follows the ball only after launch.
            ballParticleSystem.transform.position = this.transform.position;
        }
        
	    // Once checking is on and speed is under 7, each physics step adds a small downward push
	    // tilted left or right on a coin flip: (±0.05, -0.1) × 0.04 × force.
	    if (GetComponent<Rigidbody2D>().velocity.magnitude < minSpeed && isCheckMinSpeed == true) {
            if (Random.Range(0,2) == 0) {
               GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.05f, -0.1f) * 0.04f * force);
            } else {
                 GetComponent<Rigidbody2D>().AddForce(new Vector2(0.05f, -0.1f) * 0.04f * force);
            }
        }
	}

    public void updatePositionFollowPlayer(Vector3 positionPlayer) {
        this.transform.position = new Vector3(positionPlayer.x, this.transform.position.y, this.transform.position.z);
    }

	void OnCollisionEnter2D(Collision2D other) {

        // Every collision spawns an explosion effect at the ball, whatever was hit.
        Instantiate(mExplosion, this.transform.position, this.transform.rotation);

        if (other.gameObject.tag == "BrickGlass") {
            BrickGlass mBrickGlass = other.gameObject.GetComponent<BrickGlass>();
            // A glass brick absorbs hits by changing frames. Only when nextFrame returns false
            // does it drop an item, get destroyed and trigger the level check.
            if (mBrickGlass.nextFrame() == false) {
                ParticleSystem g = Instantiate(heathBrickGlassParticleSystem, other.transform.position, other.transform.rotation);
                Destroy(g.gameObject, 0.5f);
                mManagerAudionBall.playBallCollectionBrick();
                createItemPlayer(other);
                Destroy(other.gameObject);
                mGamePlay.completedLevel();
            }
        }  else if (other.gameObject.tag == "Brick") {
            mManagerAudionBall.playBallCollectionBrick();
            createItemPlayer(other);
            Destroy(other.gameObject);
            mGamePlay.completedLevel();//kiem tra xem da pha het vach hay chua de hoan thanh man choi
        } else if (other.gameObject.name == "border_bottom") {
            // Ignored once the level is complete. Only when ManagerBall.ballDied returns true is a
            // life taken.
            if (GamePlay.isCompletedLevel == false && mManagerBall.ballDied(this) == true) {
                mManagerAudionBall.playBallDied();
                mManagerLife.lifeDown();
                if (mManagerLife.getLifeCounter() <= 0) {
                    // The body is frozen before the game-over dialog shows the current score.
                    GetComponent<Rigidbody2D>().isKinematic = true;
                    GamePlay.isGameOver = true;
                    mDialogGameOver.showDialog(mScoreLevelManager.getScore());
                } else {
                    GetComponent<Rigidbody2D>().isKinematic = true;
                    // Ball and paddle go back to their starts. MovePlayer re-arms its first touch,
                    // so the next release relaunches.
                    resetPosition();
                    mMovePlayer.resetPosition();
                }
            }
            
        }

        // Walls and stone bricks share the stuck check, so repeated hits at the same x or y get a
        // nudge.
        if (other.gameObject.tag == "Border") {
            mManagerAudionBall.playBallCollectionBorder();
            checkMoveY();
            checkMoveX();
        }

        if (other.gameObject.tag == "BrickStone") {
            mManagerAudionBall.playBallCollectionBorder();
            checkMoveY();
            checkMoveX();
        }

        if (other.gameObject.tag == "Player") {
            mManagerAudionBall.playBallCollectionPlayer();
            mMovePlayer.tweenTransform();

            // If paddle contact leaves the speed outside 7 to 9.5, isKinematic is toggled as in
            // addAddForce, and an upward push with x between -0.5 and 0.5 is added.
            if (GetComponent<Rigidbody2D>().velocity.magnitude < minSpeed || GetComponent<Rigidbody2D>().velocity.magnitude > maxSpeed) {
                GetComponent<Rigidbody2D>().isKinematic = true;
                GetComponent<Rigidbody2D>().isKinematic = false;
                GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-0.5f, 0.5f), 1) * 0.04f * force);
            }
        }
	}

	/// <summary>
	/// Counts border hits at exactly the recorded y. After five repeats (count past 4), it records
	/// the position again, clears the count and adds a mostly downward push tilted ±0.01 sideways.
	/// A hit at any other y records the new position and restarts the count.
	/// </summary>
	public void checkMoveY() {
		if (checkY.y == this.transform.position.y) {
			demCheckY++;
			if (demCheckY > 4) {
				checkY = this.transform.position;
				demCheckY = 0;
				if (Random.Range(0,2) == 0) {
	               GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.01f, -0.1f) * 0.04f * force);
	            } else {
	             	GetComponent<Rigidbody2D>().AddForce(new Vector2(0.01f, -0.1f) * 0.04f * force);
	            }
			}
		} else {
			checkY = this.transform.position;
			demCheckY = 0;
		}
	}

	/// <summary>
	/// Same scheme for x, but the push is mostly sideways (±0.1) with a slight downward part.
	/// </summary>
	public void checkMoveX() {
		if (checkX.x == this.transform.position.x) {
			demCheckX++;
			if (demCheckX > 4) {

				checkX = this.transform.position;
				demCheckX = 0;
				if (Random.Range(0,2) == 0) {

	               GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.1f, -0.01f) * 0.04f * force);
	            } else {
	                
	             	GetComponent<Rigidbody2D>().AddForce(new Vector2(0.1f, -0.01f) * 0.04f * force);
	            }
			}
		} else {
			checkX = this.transform.position;
			demCheckX = 0;
		}

	}

    /// <summary>
    /// Rolls for at most one drop per broken brick, in order: width up, width down, heart (only if
    /// ManagerLife allows), triple (only with fewer than 12 balls) and fireball at 1 in 25 each,
    /// then 100, 200 and 500 points at 1 in 20. Each roll is fresh, so a later item gets its chance
    /// only after earlier ones miss. For example, width down comes out at (24/25) × (1/25) ≈ 3.8%.
    /// Drops are parented to GamePlay, and an explosion always spawns at the brick.
    /// </summary>
    public void createItemPlayer(Collision2D other) {
        if (Random.Range(0, 25) == 0) {
            GameObject g = Instantiate(ItemPlayerUp, this.transform.position, ItemPlayerUp.transform.rotation);
            g.gameObject.transform.SetParent(mGamePlay.transform);
        } else if (Random.Range(0, 25) == 0) {
            GameObject g = Instantiate(ItemPlayerDown, this.transform.position, ItemPlayerDown.transform.rotation);
            g.gameObject.transform.SetParent(mGamePlay.transform);
        } else if (Random.Range(0, 25) == 0 && mManagerLife.isAddHeart()) {
            GameObject g = Instantiate(ItemPlayerHeart, this.transform.position, ItemPlayerHeart.transform.rotation);
            g.gameObject.transform.SetParent(mGamePlay.transform);
        } else if (Random.Range(0, 25) == 0 && mManagerBall.getCountListBall() < 12) {
            GameObject g = Instantiate(ItemPlayerTriple, this.transform.position, ItemPlayerTriple.transform.rotation);
            g.gameObject.transform.SetParent(mGamePlay.transform);
        } else if (Random.Range(0, 25) == 0) {
            GameObject g = Instantiate(ItemFireball, this.transform.position, ItemFireball.transform.rotation);
            g.gameObject.transform.SetParent(mGamePlay.transform);
        } else if (Random.Range(0, 20) == 0) {
            GameObject g = Instantiate(ItemPlayer100, this.transform.position, ItemPlayer100.transform.rotation);
            g.gameObject.transform.SetParent(mGamePlay.transform);
        } else if (Random.Range(0, 20) == 0) {
            GameObject g = Instantiate(ItemPlayer200, this.transform.position, ItemPlayer200.transform.rotation);
            g.gameObject.transform.SetParent(mGamePlay.transform);
        } else if (Random.Range(0, 20) == 0) {
            GameObject g = Instantiate(ItemPlayer500, this.transform.position, ItemPlayer500.transform.rotation);
            g.gameObject.transform.SetParent(mGamePlay.transform);
        }

        ParticleSystem g1 = Instantiate(mExplosion, other.gameObject.transform.position, other.gameObject.transform.rotation);
        g1.gameObject.transform.SetParent(mGamePlay.transform);
    }


    /// <summary>
    /// Launches only a ball still waiting on the paddle. It makes the body dynamic and pushes
    /// upward with a random x between -0.5 and 0.5.
    /// </summary>
    public void startMove() {

        if (isStartMove == false) return;

        print("Bat dau di chuyen qua bong");
        GetComponent<Rigidbody2D>().isKinematic = false;	
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        addAddForce(new Vector2(Random.Range(-0.5f, 0.5f), 1));
    }

    /// <summary>
    /// Fixed-direction launches; unlike startMove they neither check isStartMove nor set the body
    /// type.
    /// </summary>
    public void startLeft() {
        addAddForce(new Vector2(-0.5f, 1));
    }

    public void startRight() {
        addAddForce(new Vector2(0.5f, 1));
    }

    public void startCenter() {
        addAddForce(new Vector2(0, 1));
    }

    /// <summary>
    /// Shared launch step: marks the ball as moving, toggles isKinematic, pushes by direction ×
    /// 0.04 × force and starts the 3 s wait before slow-speed nudges. Each call starts its own wait
    /// coroutine.
    /// </summary>
    public void addAddForce(Vector2 vector2){
    	isStartMove = false;
        GetComponent<Rigidbody2D>().isKinematic = true;
        GetComponent<Rigidbody2D>().isKinematic = false;
        GetComponent<Rigidbody2D>().AddForce(vector2 * 0.04f * force);
        StartCoroutine(startCheckMinSpeed());
    }

    /// <summary>
    /// Returns the ball to x 0 on its start line, frozen and kinematic, with the trail parked and
    /// the speed check off, so the next startMove can launch it.
    /// </summary>
    public void resetPosition() {   
        GetComponent<Rigidbody2D>().isKinematic = true;
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        transform.position = new Vector3(0, positionStart.y, positionStart.z);
        ballParticleSystem.transform.position = new Vector3(-1000, this.transform.position.y, this.transform.position.z);
        isStartMove = true;
        isCheckMinSpeed = false;

    }

    public void setIsStartMove(bool isStartMove) {
        this.isStartMove = isStartMove;
    }

    public float getForce() {
        return force;
    }

    public bool getIsStartMove() {
        return isStartMove;
    }

}
