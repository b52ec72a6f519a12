/*
 * Destroys a dropped item after timeDelayDestroy seconds, or at once when the level completes, the
 * game ends, the menu shows, or the item is disabled.
 */
using UnityEngine;

public class KillItem : MonoBehaviour {

	public int timeDelayDestroy = 3;
	// Use this for initialization
	void Start () {
		Destroy(gameObject, timeDelayDestroy);
	}

	void FixedUpdate() {
		if (GamePlay.isCompletedLevel == true || GamePlay.isGameOver == true || Menu.isShow == true) {
            Destroy(gameObject);
			Debug.Log(" Menu.isShow = " + Menu.isShow);
		}
	}

	void OnDisable() {
		Destroy(gameObject);
	}
	
}
