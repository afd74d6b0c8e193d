/*
 * Moves the object toward the object tagged "Des" plus desNumber. After a 1.5 second delay it
 * turns toward that target and moves to it every frame. Once it is within 0.5 units, it stops
 * moving and sets the animator's Stop flag.
 */
using UnityEngine;

public class WalkTowardDestination : MonoBehaviour {
    Transform des;
    bool check;
    Animator anim;
    public int desNumber;

	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
        check = false;
       des =GameObject.FindGameObjectWithTag("Des"+desNumber).transform; 
        Invoke("MyStart",1.5f);
	}
    void MyStart()
    {
        check = true;
    }
	// Update is called once per frame
	void Update () {
       if (check)
       {
           transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(des.position-transform.position) ,Time.deltaTime*5);
           transform.position = Vector3.MoveTowards(transform.position,des.position,Time.deltaTime*3);
       }
       if (Vector3.Distance(transform.position, des.position) <0.5f)
       {
           check = false;
           anim.SetBool("Stop", true);
       }
	}
}
