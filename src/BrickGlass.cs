/*
 * A brick that takes several hits, with one child object per damage frame. Each hit hides the
 * current child and shows the next, and a hit on the last frame tells the caller to break the
 * brick.
 */
using UnityEngine;

public class BrickGlass : MonoBehaviour {

	private int index = 0;

    ManagerAudionBall mManagerAudionBall;

    void Awake() {
        mManagerAudionBall = FindObjectOfType<ManagerAudionBall>();
    }

	void Start () {
		
	}

	void Update () {
		
	}

	public bool nextFrame () {
        // Returns false once the last child is already showing; MoveBall then destroys the brick.
        if (index == transform.childCount - 1) {
            mManagerAudionBall.playGlassDestroy();
            return false;
        }
        
        if (index == 1 || index == 0) {
            mManagerAudionBall.playGlassCollection();
        }
            
		transform.GetChild(index).gameObject.SetActive(false);
		index ++;
		transform.GetChild(index).gameObject.SetActive(true);
    
		return true;
	}

}
