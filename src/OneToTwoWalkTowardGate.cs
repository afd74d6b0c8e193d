/*
 * Gives a passenger the same walk-and-sit behaviour as the one-to-one version, but reports to a
 * OneToTwoParkPick. While canIWalk is set it heads for the RightDoor object. When canISit is set
 * it parents to its numbered seat, sits and notifies parkScript once before removing itself.
 */
using UnityEngine;

public class OneToTwoWalkTowardGate : MonoBehaviour 
{
	
	CharacterController cc;
	public int gravity = 20;
	Transform gate;
	Animator animator;
	public OneToTwoParkPick parkScript;
	public bool canIWalk;
	public bool canISit;
	public int walkSpeed;
	Transform seat;
	public int seatNumber;
	public int sittingSpeed;
	bool check;
	public float distroyTime;
	
	void Start () 
	{
		canIWalk = false;
		canISit = false;
		check = false;
		cc = GetComponent<CharacterController>();
		gate = GameObject.FindGameObjectWithTag ("RightDoor").transform;
		animator = GetComponent<Animator>();
		// Both tags must exist in the scene; for example, seatNumber 1 looks up "Seat1".
		seat = GameObject.FindGameObjectWithTag ("Seat"+seatNumber).transform;
		
		
		
	}
	
	void Update ()
	{
		if(canIWalk && !canISit)
		{
			animator.SetBool("Walk",true);
			Vector3 target = gate.position - transform.position;
			target = target.normalized;
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(target), Time.deltaTime * 5);
			
			// Gravity lowers the y of the unit direction by gravity × deltaTime before walkSpeed
			// scaling.
			target.y -= gravity * Time.deltaTime;
			cc.Move(target * walkSpeed * Time.deltaTime);
		}
		if(canISit)
		{
			transform.parent = seat;
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(seat.position - transform.position), Time.deltaTime * 2);
			animator.SetTrigger("Sit");
			cc.enabled = false;
			// Each Sitting call that runs moves the passenger one step of sittingSpeed × deltaTime
			// toward the seat.
			Invoke("Sitting",1f);
			
			if(!check)
			{	
				check = true;
				parkScript.PassengerSat();
				Invoke("Destroy",2);
			}
		}
	}
	
	void Sitting()
	{
		transform.position = Vector3.MoveTowards(transform.position, seat.position, Time.deltaTime * sittingSpeed);
	}
	
	/// <summary>
	/// The object is removed distroyTime seconds after this call, which itself runs 2 seconds after
	/// seating.
	/// </summary>
	void Destroy()
	{
		Destroy (gameObject, distroyTime);
	}
}
