/*
 * Spins the tire each frame from the car controller's speed, scaled per axis and by frame time.
 */
using UnityEngine;

public class RotateTire : MonoBehaviour
{
	public RCCCarControllerV2 carScript;
	float speed;
	public int x;
	public int y;
	public int z;
	
	void Update()
	{
		speed = carScript.speed;
		transform.Rotate(new Vector3 (speed/2 * Time.deltaTime, speed*y * Time.deltaTime, speed * z * Time.deltaTime));
	}
}
