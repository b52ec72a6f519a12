using UnityEngine;
using System.Collections;

/// <summary>
/// The game's root, switched on by the menu: starts a new game, loads the level layouts in turn and
/// completes a level once no breakable brick is left.
/// </summary>
public class GamePlay : MonoBehaviour {

    public static bool isCompletedLevel = false;
    public static bool isGameOver = false;

    /// <summary>
    /// Level layouts: prefabs whose children are the bricks. After the last one the first comes again.
    /// </summary>
    public GameObject[] levels;
    GameObject currentLevel;
    int level = 1;

    ManagerBall mManagerBall;
    ManagerLife mManagerLife;
    MovePlayer mMovePlayer;
    ScoreLevelManager mScoreLevelManager;
    ManagerTextStartGame mManagerTextStartGame;

    void Awake() {
        mManagerBall = FindObjectOfType<ManagerBall>();
        mManagerLife = FindObjectOfType<ManagerLife>();
        mMovePlayer = FindObjectOfType<MovePlayer>();
        mScoreLevelManager = FindObjectOfType<ScoreLevelManager>();
        mManagerTextStartGame = FindObjectOfType<ManagerTextStartGame>();
    }

    public void newGame() {
        isCompletedLevel = false;
        isGameOver = false;
        level = 1;
        mManagerLife.reset();
        mScoreLevelManager.resetText();
        loadLevel();
        mManagerBall.resetBall();
        mMovePlayer.resetPosition();
        mManagerTextStartGame.show(level);
    }

    /// <summary>
    /// Called right after a brick's Destroy, which takes effect at the end of the frame, so the bricks
    /// are counted after it.
    /// </summary>
    public void completedLevel() {
        StartCoroutine(checkCompletedLevel());
    }

    IEnumerator checkCompletedLevel() {
        yield return new WaitForEndOfFrame();
        if (isCompletedLevel == true || countBrick() > 0) yield break;

        isCompletedLevel = true;
        level++;
        mScoreLevelManager.showLevel(level);
        mManagerTextStartGame.show(level);
        mManagerBall.deleteAllBall();
        mManagerBall.resetBall();
        mMovePlayer.resetPosition();
        loadLevel();

        // Items, fireballs and the paddle see the completed level for a moment before play goes on.
        yield return new WaitForSeconds(1);
        isCompletedLevel = false;
    }

    int countBrick() {
        int count = 0;
        for (int i = 0; i < currentLevel.transform.childCount; i++) {
            string tag = currentLevel.transform.GetChild(i).gameObject.tag;
            if (tag == "Brick" || tag == "BrickGlass") {
                count++;
            }
        }
        return count;
    }

    void loadLevel() {
        if (currentLevel != null) {
            Destroy(currentLevel);
        }
        GameObject layout = levels[(level - 1) % levels.Length];
        currentLevel = Instantiate(layout, layout.transform.position, layout.transform.rotation);
        currentLevel.transform.SetParent(this.transform);
    }

}
