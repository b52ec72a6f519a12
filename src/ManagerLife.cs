/*
 * Shows one heart object per life: the counter starts at the array length, and each loss or gain
 * hides or shows the heart at the counter.
 */
using UnityEngine;

public class ManagerLife : MonoBehaviour {
	public GameObject[] mLife;
	private int lifeCounter;
	private int maxLife;
	void Start () {
		lifeCounter = mLife.Length;
		maxLife = mLife.Length;
	}
	public void lifeDown()
	{
		// Decrement first, then hide: with 3 hearts the counter goes to 2 and mLife[2] is hidden.
		lifeCounter -= 1;
		mLife[lifeCounter].SetActive(false);
	}
	public void lifeUp()
	{
		// Shows the slot at the counter and then increments it, so it never goes past maxLife.
		if (lifeCounter < maxLife)
		{
			mLife[lifeCounter].SetActive(true);
			lifeCounter ++;
		}
	}
	public void reset()
	{
		lifeCounter = maxLife;
		foreach (GameObject life in mLife) {
			life.SetActive(true);
		}
	}
	public int getLifeCounter()
	{
		return lifeCounter;
	}
	public bool isAddHeart()
	{
		if (lifeCounter < maxLife)
		{
			return true;
		}
		return false;
	}
}
