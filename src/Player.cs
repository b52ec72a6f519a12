/*
 * Handles the paddle's pickups and fireball power-up. Touching a tagged item trigger applies its
 * effect (widen, narrow, extra life, triple ball, fireball, or 100, 200 or 500 points), destroys
 * the item, and plays a sound and an explosion. While the fireball is active, Update spends a 3 s
 * budget and fires a pair of FireBall clones, 0.5 left and right of the paddle, about every 0.2 s.
 * Completing the level, game over or the menu cancels the power-up, and reset restores the start
 * width.
 */
using UnityEngine;

public class Player : MonoBehaviour {

    public ParticleSystem mExplosion;
    public GameObject FireBall;
    bool isFireBall = false;

    /// <summary>
    /// The power-up lasts timeDownFireBall seconds, with a shot pair every timeDelayFireBall. The
    /// countDown fields hold the time left on each.
    /// </summary>
    float timeDownFireBall = 3f;
    float timeDelayFireBall = 0.2f;

    float countDownFireBall = 0;
    float countDownTimeDelayFireBall = 0;

    ManagerLife mManagerLife;
    Vector3 scaleStart;

    /// <summary>
    /// Width moves in 0.2 steps of x scale. counterUpDownWidth stays between -2 and 3, so x scale
    /// stays between start − 0.4 and start + 0.6.
    /// </summary>
    float playerUpDownWidth = 0.2f;

    int counterUpDownWidth = 0;
    int limitCounterUpWidth = 3;
    int limitCounterDownWidth = 2;

    ManagerBall mManagerBall;
    ManagerAudionBall mManagerAudionBall;
    ScoreLevelManager mScoreLevelManager;

    void Awake() {
        scaleStart = transform.localScale;
        mManagerLife = FindObjectOfType<ManagerLife>();
        mManagerBall = FindObjectOfType<ManagerBall>();
        mManagerAudionBall = FindObjectOfType<ManagerAudionBall>();
        mScoreLevelManager = FindObjectOfType<ScoreLevelManager>();
    }

    void Start () {
        countDownTimeDelayFireBall = timeDelayFireBall;
        countDownFireBall = timeDownFireBall;
    }
    
	void Update () {
	    // For as long as any stop condition holds, the power-up stays off and both timers stay
	    // full each frame.
	    if (GamePlay.isCompletedLevel == true || GamePlay.isGameOver == true || Menu.isShow == true )  {
            isFireBall = false;
            countDownTimeDelayFireBall = timeDelayFireBall;
            countDownFireBall = timeDownFireBall;
        }

        // The duration and shot timers run independently in the same frame. With 3 s and 0.2 s
        // this gives roughly 15 shot pairs, depending on frame timing.
        if (isFireBall == true) {
            countDownFireBall -= Time.deltaTime;
            if (countDownFireBall <= 0) {
                isFireBall = false;
            }

            countDownTimeDelayFireBall -= Time.deltaTime;
            if (countDownTimeDelayFireBall < 0) {
                countDownTimeDelayFireBall = timeDelayFireBall;
                createFireBall();
            }
        }
	}

    void OnTriggerEnter2D(Collider2D other) {

        // Set only for a recognised tag, so the sound and explosion play only for real pickups.
        bool checkOnTrigger = false;

        if (other.gameObject.tag == "ItemPlayerUp") {
            checkOnTrigger = true;
            playerUpW();
            Destroy(other.gameObject);
        } else if (other.gameObject.tag == "ItemPlayerDown") {
            checkOnTrigger = true;
            playerDownW();
            Destroy(other.gameObject);
        } else if (other.gameObject.tag == "ItemPlayerHeart") {
            checkOnTrigger = true;
            mManagerLife.lifeUp();
            Destroy(other.gameObject);
        } else if (other.gameObject.tag == "ItemPlayerTriple") {
            checkOnTrigger = true;
            mManagerBall.createTripleBall();
            Destroy(other.gameObject);
        } else if (other.gameObject.tag == "ItemPlayerFire") {
            checkOnTrigger = true;
            // Picking up fire while it is already active restarts both timers rather than adding
            // time.
            isFireBall = true;
            countDownTimeDelayFireBall = timeDelayFireBall;
            countDownFireBall = timeDownFireBall;
            Destroy(other.gameObject);
        } else if (other.gameObject.tag == "ItemPlayer100") {
            checkOnTrigger = true;
            mScoreLevelManager.addScore(100);
            Destroy(other.gameObject);
        } else if (other.gameObject.tag == "ItemPlayer200") {
            checkOnTrigger = true;
            mScoreLevelManager.addScore(200);
            Destroy(other.gameObject);
        } else if (other.gameObject.tag == "ItemPlayer500") {
            checkOnTrigger = true;
            mScoreLevelManager.addScore(500);
            Destroy(other.gameObject);
        }

        if (checkOnTrigger == true) {
            mManagerAudionBall.playPlayerCollectionItem();
            // other's transform can still be read here, since Destroy takes effect only after the
            // current update.
            Instantiate(mExplosion, other.gameObject.transform.position, other.gameObject.transform.rotation);
        }
    }

    public void playerUpW() {
        // Stops after three widenings; see the range above.
        if (counterUpDownWidth < limitCounterUpWidth) {
            counterUpDownWidth++;
            transform.localScale = new Vector3(this.transform.localScale.x + playerUpDownWidth, this.transform.localScale.y, this.transform.localScale.z);
            
        } else {
            print("Khong the tang kich thuoc");
        }
    }

    public void playerDownW() {
        // Stops after two narrowings below the start width.
        if (counterUpDownWidth > -limitCounterDownWidth) {
            counterUpDownWidth --;
            transform.localScale = new Vector3(this.transform.localScale.x - playerUpDownWidth, this.transform.localScale.y, this.transform.localScale.z);
        } else {
            print("Khong the giam kich thuoc");
        }
    }

    public void createFireBall() {

        // y and z come from the FireBall prefab itself, so shots start at the prefab's height and
        // only x follows the paddle.
        Instantiate(FireBall, new Vector3(this.transform.position.x + 0.5f, FireBall.transform.position.y, FireBall.transform.position.z), FireBall.transform.rotation);

        Instantiate(FireBall, new Vector3(this.transform.position.x - 0.5f, FireBall.transform.position.y, FireBall.transform.position.z), FireBall.transform.rotation);
    }

    /// <summary>
    /// Called by MovePlayer.resetPosition after a ball is lost, so width changes and the fireball
    /// don't carry over.
    /// </summary>
    public void reset() {
        this.transform.localScale = scaleStart;
        counterUpDownWidth = 0;
        isFireBall = false;
        countDownTimeDelayFireBall = timeDelayFireBall;
        countDownFireBall = timeDownFireBall;
    }

}
