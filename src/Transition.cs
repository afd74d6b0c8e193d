/*
 * Shows one menu panel from MenuesObject at a time, stepping with next and previous buttons that
 * play a click sound. Start hides every panel and then shows the first.
 */
using UnityEngine;
using UnityEngine.UI;

public class Transition : MonoBehaviour
{
	public GameObject[] MenuesObject;
	private int _currentID;
	private int OffItem = 0;
	public AudioClip buttonSound;
	bool isfirst;


	void Start ()
	{
		foreach (var item in MenuesObject)
		{
			item.SetActive (false);
		}
		isfirst = true;
		ShowID (0);
	}

	void Update ()
	{
		
	}

	public void ShowNext ()
	{
		GetComponent<AudioSource> ().PlayOneShot (buttonSound);
		ShowID (_currentID + 1);
		isfirst = false;
	}

	public void ShowPrevious ()
	{
		GetComponent<AudioSource> ().PlayOneShot (buttonSound);
		ShowID (_currentID - 1);
		isfirst = false;
	}

	public void ShowID (int ID)
	{
		// Wraps around: with three panels, next from index 2 gives 3, which becomes 0, and
		// previous from 0 gives -1, which becomes 2.
		if (ID == MenuesObject.Length) {
			ID = 0;
		} else if (ID <= -1) {
			ID = MenuesObject.Length - 1;
		}
		MenuesObject [_currentID].SetActive (false);
		_currentID = ID;
		MenuesObject [_currentID].SetActive (true);
	}

	public void offAllObject()
	{
		foreach (var item in MenuesObject)
		{
			item.SetActive (false);
		}
	}


	public void offObject()
	{
		if (!isfirst) {
			MenuesObject[OffItem].SetActive (false);
		}
	}

}
