/*
 * Runs a vehicle selection screen. The next and previous buttons move a counter through Vehicles,
 * wrapping at both ends, show only the current vehicle and store its index in PlayerPrefs. Every
 * frame, Update shows the saved score and uses the per-vehicle unlock flags to switch the unlock
 * button, the play button and the price label, while FixedUpdate eases three stat sliders toward
 * fixed values for that index. Unlock spends score to set a vehicle's flag, or shows a notice for
 * a short time when the score is too low. Prices and stats are set only for indexes 0 to 3.
 */
using UnityEngine;
using UnityEngine.UI;
public class VehicleSelectionBuy : MonoBehaviour {

    public GameObject[] Vehicles;
    private int vehicleCounter;
    public GameObject loading;
    public Slider topSpeed, handling, breaking;
    public Text myScore;
    public GameObject unLockBtn, playButton;
    public Text price;
    public GameObject nohaveCash;
    public float key;

    void Awake()
    {
    }

    // Use this for initialization
    void Start () {
        // A stored volume of 0 mutes the first AudioSource found in the scene. The default of 1
        // leaves sound on if the key was never written.
        if (PlayerPrefs.GetInt("volume", 1) == 0)
        {
            FindObjectOfType<AudioSource>().volume = 0;
        }
        // Sets normal time scale, so FixedUpdate runs and the Invoke delays used by Unlock count
        // down.
        Time.timeScale = 1;
        loading.SetActive(false);
        vehicleCounter = 0;
        // Vehicle 0 is marked unlocked on every start, so it can always be played, and it becomes
        // the stored selection.
        PlayerPrefs.SetInt("UnlockVehicle" + vehicleCounter, 1);
        PlayerPrefs.SetInt("Vehicle", vehicleCounter);
        // Hides every vehicle and then shows only the first one, which matches the counter being
        // reset to 0.
        foreach (var Item in Vehicles)
        {
            Item.SetActive(false);
        }
        vehicleCounter = 0;
        Vehicles[vehicleCounter].SetActive(true);   // very first Render On Activated;
    }

    // Update is called once per frame
    void Update () {
        myScore.text = PlayerPrefs.GetInt("totalScore").ToString();

        // For index 0 the price label always shows "Free". For indexes 1 to 3 the label's parent
        // is hidden once that vehicle's unlock flag is 1.
        if (vehicleCounter == 0)
        {
            if (PlayerPrefs.GetInt("UnlockVehicle" + vehicleCounter) == 1)
            {
                unLockBtn.SetActive(false);
                playButton.SetActive(true);
            }
            else
            {
                unLockBtn.SetActive(true);
                playButton.SetActive(false);
            }
            price.transform.parent.gameObject.SetActive(true);
            price.text = "Free";
        }
        else if (vehicleCounter == 1)
        {
            if (PlayerPrefs.GetInt("UnlockVehicle" + vehicleCounter) == 1)
            {
                unLockBtn.SetActive(false);
                playButton.SetActive(true);
                price.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                unLockBtn.SetActive(true);
                playButton.SetActive(false);
                price.transform.parent.gameObject.SetActive(true);
            }
            price.text = "$    1000";
        }
        else if (vehicleCounter == 2)
        {
            if (PlayerPrefs.GetInt("UnlockVehicle" + vehicleCounter) == 1)
            {
                unLockBtn.SetActive(false);
                playButton.SetActive(true);
                price.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                unLockBtn.SetActive(true);
                playButton.SetActive(false);
                price.transform.parent.gameObject.SetActive(true);
            }
            price.text = "$   1500";
        }
        else if (vehicleCounter == 3)
        {
            if (PlayerPrefs.GetInt("UnlockVehicle" + vehicleCounter) == 1)
            {
                unLockBtn.SetActive(false);
                playButton.SetActive(true);
                price.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                unLockBtn.SetActive(true);
                playButton.SetActive(false);
                price.transform.parent.gameObject.SetActive(true);
            }
            price.text = "$   2000";
        }
        else
        {
             // Any index above 3 ends up here, so the warning is logged every frame while such a
             // vehicle is shown.
             Debug.LogWarning("Modify Script For Use of Sliders");
        }
    }

    void FixedUpdate()
    {
        if (vehicleCounter == 0)
        {
            // The Lerp fraction is Time.time / 50, and Lerp clamps it at 1. For example, at 10
            // seconds each step closes a fifth of the remaining gap, and from 50 seconds on each
            // slider jumps straight to its target.
            topSpeed.value = Mathf.Lerp(topSpeed.value, 35f, Time.time / 50);
            handling.value = Mathf.Lerp(handling.value, 50f, Time.time / 50);
            breaking.value = Mathf.Lerp(breaking.value, 30f, Time.time / 50);
        }
        else if (vehicleCounter == 1)
        {
            topSpeed.value = Mathf.Lerp(topSpeed.value, 55f, Time.time / 50);
            handling.value = Mathf.Lerp(handling.value, 65f, Time.time / 50);
            breaking.value = Mathf.Lerp(breaking.value, 40f, Time.time / 50);
        }
        else if (vehicleCounter == 2)
        {
            topSpeed.value = Mathf.Lerp(topSpeed.value, 70f, Time.time / 50);
            handling.value = Mathf.Lerp(handling.value, 90f, Time.time / 50);
            breaking.value = Mathf.Lerp(breaking.value, 55f, Time.time / 50);
        }
        else if (vehicleCounter == 3)
        {
            topSpeed.value = Mathf.Lerp(topSpeed.value, 90f, Time.time / 50);
            handling.value = Mathf.Lerp(handling.value, 80f, Time.time / 50);
            breaking.value = Mathf.Lerp(breaking.value, 80f, Time.time / 50);
        }
        else
        {
            Debug.LogWarning("Modify Script For Use of Sliders");
        }
    }
    public void NextButton()
    {
        // Wraps forward: with four vehicles, index 3 goes back to 0.
        vehicleCounter+=1;
        if (vehicleCounter >= Vehicles.Length)
        {
            vehicleCounter = 0;
        }
        HideAll(vehicleCounter);
        Vehicles[vehicleCounter].SetActive(true);
        // "ActiveVehicle" gets the same index that HideAll has just written to "Vehicle".
        PlayerPrefs.SetInt("ActiveVehicle",vehicleCounter);
    }
    public void PreviousButton()
    {
        // Wraps backward: index 0 goes to Vehicles.Length - 1.
        vehicleCounter -= 1;
        if (vehicleCounter < 0)
        {
            vehicleCounter = Vehicles.Length-1;
        }
        HideAll(vehicleCounter);
        Vehicles[vehicleCounter].SetActive(true);
        PlayerPrefs.SetInt("ActiveVehicle", vehicleCounter);
    }
    void HideAll(int i )
    {
        // Stores the counter field, not the parameter. Both callers pass the counter, so the two
        // values are the same.
        PlayerPrefs.SetInt("Vehicle", vehicleCounter);
        for (int j = 0; j < Vehicles.Length; j++)
        {
            if (j!=i)
            {
                Vehicles[j].SetActive(false);
            }
        }
    }
    public void SelectVehicle()
    {
        // Loads the next scene in build order and stores the chosen index under "ActiveVehicle".
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ActiveVehicle",vehicleCounter);
        loading.SetActive(true);
    }
    public void BtnBack()
    {
        // Loads the previous scene in build order, shows the loading panel and calls the ad
        // manager's static VideoAds.
        Application.LoadLevel(Application.loadedLevel - 1);
        loading.SetActive(true);
		AdConsoliManager.VideoAds();
    }
    public void Unlock()
    {
        // These prices match the labels set in Update: 1000, 1500 and 2000 for indexes 1 to 3.
        // Index 0 is unlocked in Start, so there is no branch for it.
        if (vehicleCounter == 1)
        {
            if (PlayerPrefs.GetInt("totalScore")>= 1000)
            {
                // Example: with a score of 1200, buying vehicle 1 leaves 200 and sets its flag to
                // 1, and on the next frame Update swaps the unlock button for play. "LockLevels"
                // is also set to 0.
                PlayerPrefs.SetInt("totalScore", PlayerPrefs.GetInt("totalScore") - 1000);
                PlayerPrefs.SetInt("UnlockVehicle" + vehicleCounter, 1);
                PlayerPrefs.SetInt("LockLevels",0);
            }
            else 
            {
                // Shows the "not enough score" notice, and OffCash hides it three seconds later.
                nohaveCash.SetActive(true);
                Invoke("OffCash",3f);
            }
        }
        else if (vehicleCounter == 2)
        {
             if (PlayerPrefs.GetInt("totalScore")>= 1500)
            {
                PlayerPrefs.SetInt("totalScore", PlayerPrefs.GetInt("totalScore") - 1500);
                PlayerPrefs.SetInt("UnlockVehicle" + vehicleCounter, 1);
                PlayerPrefs.SetInt("LockLevels",0);
            }
            else 
            {
                nohaveCash.SetActive(true);
                Invoke("OffCash",3f);
            }
        }
        else if (vehicleCounter == 3)
        {
           if (PlayerPrefs.GetInt("totalScore")>= 2000)
            {
                PlayerPrefs.SetInt("totalScore", PlayerPrefs.GetInt("totalScore") - 2000);
                PlayerPrefs.SetInt("UnlockVehicle" + vehicleCounter, 1);
                PlayerPrefs.SetInt("LockLevels",0);
            }
            else 
            {
                nohaveCash.SetActive(true);
                Invoke("OffCash",3f);
            }
        }
    }
    public void OffCash()
    {
        nohaveCash.SetActive(false);
    }

}
