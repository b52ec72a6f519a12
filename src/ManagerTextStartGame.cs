/*
 * Plays its TweenScale forward to show the level text ("Level " plus the number) and in reverse to
 * hide it.
 */
using UnityEngine;

public class ManagerTextStartGame : MonoBehaviour {
	public UILabel txtLevel;
	void Awake () {
		
	}
	void Start () {
		this.GetComponent<TweenScale>().PlayReverse();
	}
	void Update () {
	
	}
	public void show(int level)
	{
		this.GetComponent<TweenScale>().PlayForward();
		txtLevel.text = "Level " + level;
	}
	public void reset()
	{
		this.GetComponent<TweenScale>().PlayForward();
	}
	public void hide()
	{
		this.GetComponent<TweenScale>().PlayReverse();
	}
}
