/*
 * Saves the sound setting in PlayerPrefs (1 for on, -1 for off, 1 by default) and applies it to
 * AudioListener. It swaps which of the two buttons is visible, and it ignores every change while
 * the exit dialog is shown.
 */
using UnityEngine;

public class ManagerSoundOnOff : MonoBehaviour {
	public UISprite btnSoundOff;
	public UISprite btnSoundOn;
	private DialogExit mDialogExit;
	private string KeySound = "KeySound";
	private int isSound = 1;
	void Awake()
	{
		mDialogExit = FindObjectOfType<DialogExit>();
	}
	void Start () {
		// If the exit dialog is already showing, setOnOff returns early and isSound stays at its
		// default of 1.
		setOnOff();
		if (isSound == 1)//bat\
		{
			btnSoundOn.gameObject.SetActive(true);
			btnSoundOff.gameObject.SetActive(false);
		}
		else
		{
			btnSoundOn.gameObject.SetActive(false);
			btnSoundOff.gameObject.SetActive(true);
		}
	}
	public void setOnOff()
	{
		if (mDialogExit.getIsShow())
		{
			return;
		}
		isSound = PlayerPrefs.GetInt(KeySound, 1);
		if (isSound == 1)//bat\
		{
			AudioListener.pause = false;
			AudioListener.volume = 1;
		}
		else
		{
			AudioListener.pause = true;
			AudioListener.volume = 0;
		}
	}
	void Update () {
	
	}
	/// <summary>
	/// The visible "on" button turns sound off when clicked, then shows the "off" button.
	/// </summary>
	public void soundOnClick()
	{
		if (mDialogExit.getIsShow())
		{
			return;
		}
		btnSoundOn.gameObject.SetActive(false);
		btnSoundOff.gameObject.SetActive(true);
		PlayerPrefs.SetInt(KeySound, -1);
		setOnOff();
	}
	public void soundOffClick()
	{
		if (mDialogExit.getIsShow())
		{
			return;
		}
		btnSoundOff.gameObject.SetActive(false);
		btnSoundOn.gameObject.SetActive(true);
		PlayerPrefs.SetInt(KeySound, 1);
		setOnOff();
	}
}
