/*
 * Pick-up point for the one-to-one route. Staying in the trigger drains the slider; below 1 the
 * car is frozen, the follow camera takes over and every listed passenger is told to walk.
 * Passengers report back through PassengerSat. Once that count equals the array length, Reseting
 * runs two seconds later to return control to the car and move the guide arrow.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneToOneParkPick : MonoBehaviour 
{
	public OneToOneWalkTowardGate[] passengers;
	public GameObject sliderGob;
	public Slider slider;
	public GameObject mainCamera;
	public RCCCarControllerV2 carScript;
	public Rigidbody carRigidbody;
	[SerializeField]
	public int aPassengerSat;
	bool check;
	bool check2;
	bool isReset;
	public OneToOneLookAT arrowScript;
	void Start () 
	{
		check = false;
		check2 = false;
		isReset = false;
		aPassengerSat = 0;
	}
	public void PassengerSat()
	{
		aPassengerSat ++;
	}
	void Update () 
	{
		if (slider.value < 1f && !check) 
		{
			check = true;
			// Turning the collider off stops further trigger events, so the slider is not shown
			// again after pick-up.
			GetComponent<BoxCollider>().enabled = false;
			sliderGob.SetActive(false);
			mainCamera.GetComponent<RCCCarCamera>().enabled = false;
			mainCamera.GetComponent<RCCCamManager>().enabled = false;
			carScript.enabled = false;
			carRigidbody.isKinematic = true;
			mainCamera.GetComponent<SmoothFollow>().enabled = true;

			foreach(OneToOneWalkTowardGate passenger in passengers)
			{
				passenger.canIWalk = true;
			}
		}
		// check2 stops Invoke from being queued again on every frame while the count stays equal.
		if(aPassengerSat == passengers.Length && !check2)
		{
			check2 = true;
			Invoke("Reseting",2f);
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
			slider.value -= 30* Time.deltaTime;
		}

	}
	void OnTriggerExit (Collider other)
	{
		if(other.transform.tag == "Player")
		{
			sliderGob.SetActive(false);
			slider.value = 100f;
		}
	}
	void Reseting ()
	{
		// isReset keeps the restore from running twice, even though check and check2 are cleared
		// below.
		if(!isReset)
		{
			isReset = true;
			carRigidbody.isKinematic = false;
			carScript.enabled = true;
			mainCamera.GetComponent<RCCCarCamera>().enabled = true;
			mainCamera.GetComponent<RCCCamManager>().enabled = true;
			mainCamera.GetComponent<SmoothFollow>().enabled = false;
			slider.value = 100f;
			check = false;
			check2 = false;
			arrowScript.ChangePosition();
		}
	}

}
