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
		// At speed 40, X turns 20 degrees per frame; Y and Z scale per second.
		transform.Rotate(new Vector3 (speed/2, speed*y * Time.deltaTime, speed * z * Time.deltaTime));
	}
}
