/*
 * Switches map markers along the pick, first-drop and second-drop sequence. Start shows only the
 * pick marker. Drop1 and Drop2 each retire the previous point and activate the next one.
 */
using UnityEngine;

public class OneToTwoLookAT : MonoBehaviour 
{
	public GameObject pick;
	public GameObject drop;
	public GameObject drop2;
	
	void Start () 
	{
		pick.GetComponent<MapMarker>().enabled = true;
		if(drop.GetComponent<MapMarker>())
		{
			drop.GetComponent<MapMarker>().enabled = false;
			drop.SetActive(false);
			drop2.SetActive(false);
		}
	}
	public void Drop1()
	{
		hide (pick);
		drop.SetActive(true);
		drop.GetComponent<MapMarker>().enabled = true;
	}
	public void Drop2()
	{
		hide (drop);
		drop2.SetActive(true);
		drop.GetComponent<MapMarker>().enabled = false;
		drop2.GetComponent<MapMarker>().enabled = true;
	}
	public void hide(GameObject Hideingobject)
	{
		// hide removes the MapMarker component and hides the first child, so each hidden object
		// needs at least one child.
		Destroy(Hideingobject.GetComponent<MapMarker>());
		Hideingobject.transform.GetChild (0).gameObject.SetActive (false); 
	}
}
