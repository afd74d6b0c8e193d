/*
 * Runs the drop-off stop. While the player car stays inside this trigger, the slider drains from
 * 100. Once it falls below 1, the car and its driving camera are frozen and a follow camera takes
 * over. A passenger prefab is then spawned at insPoint, and the success dialog opens four seconds
 * later. Leaving the trigger early hides the slider and refills it.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneToTwoParkDropSecond : MonoBehaviour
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
	public UIScript uiScript;
	public OneToTwoLookAT lookAtScript;
	public string instName;

	void Start()
	{
		check = false;
	}

	void Update()
	{
		// check latches this so the handoff runs only once. At 30 per second, draining from 100
		// takes about 3.3 seconds of staying inside.
		if(slider.value < 1f && check == false)
		{
			check = true;
			GetComponent<BoxCollider>().enabled = false;
			mainCamera.GetComponent<RCCCarCamera>().enabled = false;
			mainCamera.GetComponent<RCCCamManager>().enabled = false;
			carScript.enabled = false;
			carRigidbody.isKinematic = true;
			mainCamera.GetComponent<SmoothFollow>().enabled = true;
			DropPassenger();
			Destroy(sliderGob,0.3f);
		}
	}

	void DropPassenger()
	{
		// instName must name an object under a Resources folder for the load to find it.
		Instantiate(Resources.Load(instName), insPoint.position, Quaternion.identity);

		Invoke("Win", 4f);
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

	void Win()
	{
		uiScript.Dia_Success();
	}
}
