/*
 * Stops each passenger that enters this trigger and switches it to sitting, then untags it so it
 * is handled only once.
 */
using UnityEngine;

public class OneToOnePassengerCounter : MonoBehaviour 
{
	void OnTriggerEnter (Collider other)
	{
		if(other.transform.tag == "Passenger")
		{
			other.GetComponent<OneToOneWalkTowardGate>().canIWalk = false;
			other.GetComponent<OneToOneWalkTowardGate>().canISit = true;
			other.transform.tag = "Untagged";
		}
	}
}
