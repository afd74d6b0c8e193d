/*
 * Drops passengers off when the player's car stays inside this trigger. Entering shows a slider,
 * and it drains while the car remains. Once it falls below 1, the car and its camera rig are
 * frozen and passenger prefabs are spawned from Resources according to the pick-up script's seated
 * count. The success dialog is raised winTime seconds later. Leaving the trigger hides the slider
 * and refills it to 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneToOneParkDrop : MonoBehaviour 
{
	public GameObject sliderGob;
	public Slider slider;
	public GameObject mainCamera;
	public RCCCarControllerV2 carScript;
	public Rigidbody carRigidbody;
	public Transform insPoint;
	public Transform insPoint2;
	public OneToOneParkPick pickScript;
	/// <summary>
	/// Copied from pickScript.aPassengerSat at drop time; only the values 1 and 2 spawn anyone.
	/// </summary>
	int howManyPassengers;
	/// <summary>
	/// Latches the drop so Update performs it a single time even though the slider stays below 1.
	/// </summary>
	bool check;

	public UIScript uiScript;
	public int winTime;
	public string load1;
	public string load2;
	 void Start () 
	{
		check = false;
	}
	
	 void Update () 
	{
		if (slider.value < 1f && !check) 
		{
			check = true;
			mainCamera.GetComponent<RCCCarCamera>().enabled = false;
			mainCamera.GetComponent<RCCCamManager>().enabled = false;
			carScript.enabled = false;
			carRigidbody.isKinematic = true;
			mainCamera.GetComponent<SmoothFollow>().enabled = true;
			howManyPassengers = pickScript.aPassengerSat;
			DropPassenger ();
			Destroy (sliderGob, 0.3f);
		}
	}
	void DropPassenger()
	{
		Debug.Log ("Drop Passanger "+howManyPassengers);
		// Any other count, including 0, spawns nothing and never schedules Won.
		if(howManyPassengers == 1)
		{
			Instantiate(Resources.Load(load1), insPoint.position, Quaternion.identity);
			Invoke("Won",winTime);
		}
		else if(howManyPassengers ==2)
		{
			Instantiate(Resources.Load(load1), insPoint.position, Quaternion.identity);
			Instantiate(Resources.Load(load2), insPoint2.position, Quaternion.identity);
			Invoke("Won",winTime);
		}

	}
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.tag == "Player")
		{
			sliderGob.SetActive(true);
		}
	}
	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.tag == "Player" && slider.value > 1f)
		{
			// At 30 units per second the slider needs about 3.3 seconds of continuous stay to fall
			// from 100 below 1.
			slider.value -= 30* Time.deltaTime;
		}

	}
	void OnTriggerExit (Collider other)
	{
		if(other.transform.tag == "Player")
		{
			sliderGob.SetActive(false);
			// Refilling to 100 means a car that leaves early must start the full wait again.
			slider.value = 100f;
		}
	}
	void Won()
	{
		uiScript.Dia_Success ();
	}
}
