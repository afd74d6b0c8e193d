/*
 * Drives one passenger. After the pick-up script sets canIWalk, it walks toward the object tagged
 * RightDoor. Once a trigger sets canISit, it parents itself to its numbered seat, turns toward it
 * and plays the sit animation. It then reports to parkScript a single time and schedules its own
 * removal.
 */
using UnityEngine;

public class OneToOneWalkTowardGate : MonoBehaviour 
{
	
	CharacterController cc;
	public int gravity = 20;
	Transform gate;
	Animator animator;
	public OneToOneParkPick parkScript;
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
		// The scene must contain objects with these tags; for example, seatNumber 2 looks up the
		// tag "Seat2".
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
			
			// Gravity is applied to the normalized direction; with gravity 20 and a 0.02 s frame,
			// y drops by 0.4 before scaling by walkSpeed.
			target.y -= gravity * Time.deltaTime;
			cc.Move(target * walkSpeed * Time.deltaTime);
		}
		if(canISit)
		{
			transform.parent = seat;
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(seat.position - transform.position), Time.deltaTime * 2);
			animator.SetTrigger("Sit");
			// The controller is switched off because from here on the passenger is placed by
			// direct transform moves in Sitting.
			cc.enabled = false;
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
	/// Removal happens 2 seconds after seating plus distroyTime, for example 2 + 3 = 5 seconds.
	/// </summary>
	void Destroy()
	{
		Destroy (gameObject, distroyTime);
	}
}
