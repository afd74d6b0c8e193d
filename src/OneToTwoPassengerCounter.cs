/*
 * Stops a passenger walking on entering this trigger and marks it to sit; untagging it means it is
 * handled only once.
 */
using UnityEngine;

public class OneToTwoPassengerCounter : MonoBehaviour
{
	
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.tag == "Passenger")
		{
			other.GetComponent<OneToTwoWalkTowardGate>().canIWalk = false;
			other.GetComponent<OneToTwoWalkTowardGate>().canISit = true;
			other.transform.tag = "Untagged";
		}
	}
}
