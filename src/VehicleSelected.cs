/*
 * Reads the stored "Vehicle" index when the scene starts, then turns on the matching entry in
 * Rikshaws and turns off every other entry. An index outside the array leaves all of them off.
 */
using UnityEngine;

public class VehicleSelected : MonoBehaviour {

    private int selectedVehicle;
    public GameObject[] Rikshaws;

    // Use this for initialization
    void Start () {
        InvokeMethod();
    }
    void InvokeMethod()
    {
        selectedVehicle = PlayerPrefs.GetInt("Vehicle");
        ActiveRikshaw();
    }
    void ActiveRikshaw()
    {
        for (int j = 0; j < Rikshaws.Length; j++)
        {
            if (j==selectedVehicle)
            {
                Rikshaws[j].SetActive(true);
            }
            else
            {
                Rikshaws[j].SetActive(false);
            }
        }
    }
}
