/*
 * Runs the pickup stop. Holding the player car inside the trigger drains the slider; then the car
 * is frozen, a follow camera takes over, and every listed passenger is allowed to walk. Each
 * seated passenger adds to a count. When the count equals the array length, Reseting restores
 * driving control two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;




public class OneToTwoParkPick : MonoBehaviour
{
	public OneToTwoWalkTowardGate[] passengers;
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
	public OneToTwoLookAT lookAtScript;

	void Start()
	{
		check = false;
		check2 = false;
		isReset = false;
		aPassengerSat = 0;
	}

	/// <summary>
	/// Each call counts one seated passenger, and Update compares the total with passengers.Length.
	/// </summary>
	public void PassengerSat()
	{
		aPassengerSat++;
	}

	void Update()
	{
		if(slider.value < 1f && check == false)
		{
			check = true;
			GetComponent<BoxCollider>().enabled = false;
			sliderGob.SetActive(false);

			mainCamera.GetComponent<RCCCarCamera>().enabled = false;
			mainCamera.GetComponent<RCCCamManager>().enabled = false;
			carScript.enabled = false;
			carRigidbody.isKinematic = true;

			mainCamera.GetComponent<SmoothFollow>().enabled = true;

			foreach (OneToTwoWalkTowardGate passenger in passengers) 
			{
				passenger.canIWalk = true;
			}
			lookAtScript.Drop1();
		}
		// check2 keeps the same Invoke from being queued again on every frame while the count
		// stays equal.
		if(aPassengerSat == passengers.Length && check2 == false)
		{
			check2 = true;
			Invoke("Reseting", 2f);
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
			slider.value -= 30f*Time.deltaTime;
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(other.transform.tag == "Player")
		{
			sliderGob.SetActive(false);	
			slider.value = 100f;
		}
	}
	void Reseting()
	{
		// isReset lets the restore of driving and camera control run only once per component.
		if(isReset == false)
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
		}
	}
}
