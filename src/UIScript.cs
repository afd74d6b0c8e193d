/*
 * Shows the win or loss dialog and timed info text through a static handle set in Awake; a win
 * adds reward to the saved "totalScore".
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScript : MonoBehaviour
{
	public static UIScript instance;
	public GameObject successDialog;
	public GameObject failedDialog;
	public Text infoText;
	// Added to "totalScore", which the garage shows and spends, when the level is won.
	public int reward;

	void Awake ()
	{
		instance = this;
	}
	public void Dia_Success ()
	{
		successDialog.SetActive (true);
		// GetInt gives 0 for a missing key, so the first win stores just the reward.
		PlayerPrefs.SetInt ("totalScore", PlayerPrefs.GetInt ("totalScore") + reward);
	}
	public void Dia_Failed ()
	{
		failedDialog.SetActive (true);
	}
	public void ShowTextInfo (string text, float time)
	{
		infoText.text = text;
		infoText.gameObject.SetActive (true);
		// HideTextInfo is invoked by name after the given seconds, so renaming it stops the
		// hiding.
		Invoke ("HideTextInfo", time);
	}
	void HideTextInfo ()
	{
		infoText.gameObject.SetActive (false);
	}
}
