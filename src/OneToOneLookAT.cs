using UnityEngine;

public class OneToOneLookAT : MonoBehaviour 
{
	public GameObject pick;
	public GameObject drop;
	
	void Start () 
	{
		pick.GetComponent<MapMarker>().enabled = true;
		drop.GetComponent<MapMarker>().enabled = false;
		drop.SetActive(false);
	}
	/// <summary>
	/// Removes the pick marker, hides the pick's first child and shows the drop point with its marker.
	/// </summary>
	public void ChangePosition()
	{
		Destroy(pick.GetComponent<MapMarker>());
		pick.transform.GetChild (0).gameObject.SetActive (false);
		drop.SetActive(true);
		drop.GetComponent<MapMarker>().enabled = true;
	}
}
