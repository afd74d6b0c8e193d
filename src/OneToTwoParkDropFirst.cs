/*
 * First drop point of the one-to-two route. Holding the car in the trigger drains the slider;
 * below 1 the car is frozen under the follow camera and this collider is turned off. One prefab
 * named instName is then spawned from Resources. Four seconds later, Reseting restores car
 * control, shows a hint and hands the markers to the second drop point.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneToTwoParkDropFirst : MonoBehaviour 
{
	public GameObject sliderGob;
	public Slider slider;
	public GameObject mainCamera;
	public RCCCarControllerV2 carScript;
	public Rigidbody carRigidbody;
	public Transform insPoint;
	public Transform insPoint2;
	public OneToTwoParkPick pickScript;
	bool check;
	public OneToTwoLookAT lookAtScript;
	public string instName;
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
			// Disabling the collider ends trigger events here, so the drop cannot start again.
			GetComponent<BoxCollider>().enabled = false;
			carRigidbody.isKinematic = true;
			mainCamera.GetComponent<SmoothFollow>().enabled = true;
			DropPassenger ();
			Destroy (sliderGob, 0.3f);
		}
	}
	void DropPassenger()
	{
		Instantiate(Resources.Load(instName), insPoint.position, Quaternion.identity);
		Invoke ("Reseting",4f);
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
			// This uses the same drain rate as the pick point, roughly 3.3 seconds from 100 down
			// to below 1.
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
	void Reseting()
	{
		UIScript.instance.ShowTextInfo ("Go to second Drop Point", 5f);
		Debug.Log("Its Working ");
		carRigidbody.isKinematic = false;
		carScript.enabled = true;
		mainCamera.GetComponent<RCCCarCamera>().enabled = true;
		mainCamera.GetComponent<RCCCamManager>().enabled = true;
		mainCamera.GetComponent<SmoothFollow>().enabled = false;
		// Drop2 hides this point's marker object and activates the second drop point.
		lookAtScript.Drop2 ();
	}
}
