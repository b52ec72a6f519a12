/*
 * Keeps the active ball objects, all cloned from the ball template, in one list: Awake clones the
 * first, and other game code launches, resets, splits, removes and clears them through the public
 * methods. Index 0 is treated as the main ball that is reset and made to follow the player. Each
 * method assumes every clone carries a MoveBall component, and the removal methods also destroy
 * that component's particle system object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerBall : MonoBehaviour {
	public GameObject ball;
	private Player mPlayer;
	/// <summary>
	/// Holds GameObject clones; entries can become null once Unity destroys them elsewhere, so the
	/// loops skip nulls.
	/// </summary>
	private ArrayList listBall;
	void Awake()
	{
		mPlayer = FindObjectOfType<Player>();
		listBall = new ArrayList();
		GameObject gObject = Instantiate(ball, ball.transform.position, ball.transform.rotation);
		listBall.Add(gObject);
	}
	void Start () {
	
	}
	void Update () {
	
	}
	/// <summary>
	/// With one ball it starts that ball; with several it starts only the first non-null ball whose
	/// getIsStartMove() returns true.
	/// </summary>
	public void StartBallForFirst()
	{
		if (listBall.Count == 1)
		{
			GameObject gObject =  (GameObject) listBall[0];
			MoveBall mMoveBall = gObject.GetComponent<MoveBall>();
			mMoveBall.startMove();
		}
		else if (listBall.Count > 1)
		{
			foreach (GameObject gObject in listBall) {
				if (gObject == null)
					continue;
				MoveBall mMoveBall = gObject.GetComponent<MoveBall>();
				if (mMoveBall.getIsStartMove())
				{

					mMoveBall.startMove();
					break;
				}
				
			}
		}
	}
	public void resetBall()
	{

		// Recreating a ball when the list is empty guarantees that index 0 exists before it is
		// read.
		if (listBall.Count == 0)
		{
			GameObject gObject = Instantiate(ball, ball.transform.position, ball.transform.rotation);
			listBall.Add(gObject);
			Debug.Log("resetBall listBall.Count == 0");
		}

		GameObject gObject2 = (GameObject)listBall[0];
		MoveBall mMoveBall = gObject2.GetComponent<MoveBall>();
		mMoveBall.resetPosition();
	}
	/// <summary>
	/// Assumes the list is not empty, since it reads index 0 directly.
	/// </summary>
	public void updatePositionFollowPlayer(Vector3 positionPlayer)
	{
		GameObject gObject2 = (GameObject)listBall[0];
		MoveBall mMoveBall = gObject2.GetComponent<MoveBall>();
		mMoveBall.updatePositionFollowPlayer(positionPlayer);
	}
	public void createTripleBall()
	{
		// The three balls start at the player's x but keep the template's y and z.
		Vector3 position = new Vector3(mPlayer.gameObject.transform.position.x,ball.transform.position.y,  ball.transform.position.z);
		GameObject gObject = Instantiate(ball, position, ball.transform.rotation);
		listBall.Add(gObject);
		MoveBall mMoveBall = gObject.GetComponent<MoveBall>();
		mMoveBall.startLeft();

		GameObject gObject2 = Instantiate(ball, position, ball.transform.rotation);
		listBall.Add(gObject2);
		MoveBall mMoveBall2 = gObject2.GetComponent<MoveBall>();
		mMoveBall2.startRight();

		GameObject gObject3 = Instantiate(ball, position, ball.transform.rotation);
		listBall.Add(gObject3);
		MoveBall mMoveBall3 = gObject3.GetComponent<MoveBall>();
		mMoveBall3.startCenter();
	}

	/// <summary>
	/// Returns false after removing the matching ball while others remain, and true when at most
	/// one ball is left or no match is found.
	/// </summary>
	public bool ballDied(MoveBall mMoveBallOther)
	{

		if (listBall.Count > 1) {

			foreach (GameObject gObject in listBall) {
				if (gObject == null)
					continue;
				MoveBall mMoveBall = gObject.GetComponent<MoveBall>();
				if (mMoveBallOther == mMoveBall)
				{
					Destroy(mMoveBall.ballParticleSystem.gameObject);
					listBall.Remove(gObject);
					Destroy(gObject);
					// Returning right after Remove stops the foreach before it advances over the
					// changed ArrayList.
					return false;
				}
				
			}
		}
		return true;
	}
	public void deleteAllBall()
	{
		// The loop stops at i > 0, so the ball at index 0 is kept.
		for (int i = listBall.Count - 1; i > 0; i --)
		{
			GameObject gObject = (GameObject)listBall[i];
			if (gObject == null)
			{
				continue;
			}
			MoveBall mMoveBall = gObject.GetComponent<MoveBall>();
			Destroy(mMoveBall.ballParticleSystem.gameObject);
			listBall.Remove(gObject);
			Destroy(gObject);
		}
		
		// A null entry that was skipped above stays in the list, so the count can remain above 1;
		// the game then pauses.
		if (listBall.Count != 1)
		{
			Time.timeScale = 0;
			print ("Loi o day------------------------------------------------------");
		}
	}
	public void clearAllBall()
	{
		// Walking backward means each removal shifts only entries that have already been visited.
		for (int i = listBall.Count - 1; i > -1; i --)
		{
			GameObject gObject = (GameObject)listBall[i];
			if (gObject == null)
			{
				continue;
			}
			MoveBall mMoveBall = gObject.GetComponent<MoveBall>();
			Destroy(mMoveBall.ballParticleSystem.gameObject);
			listBall.Remove(gObject);
			Destroy(gObject);
		}

		// Clear also drops the null entries the loop skipped.
		listBall.Clear();
	}
	public int getCountListBall()
	{
		return listBall.Count;
	}

}
