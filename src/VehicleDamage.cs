/*
 * Takes damage off a health slider when the vehicle hits an object tagged "Hardle", and how much
 * depends on the car controller's speed: for example, at speed 55 it takes off 60. When the slider
 * falls below 1, the UI script's failure dialog is called. A flag set on impact and cleared two
 * seconds later stops repeated contacts from stacking damage.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleDamage : MonoBehaviour {

    RCCCarControllerV2 carScript;
    float speed;
    public Slider slider;
    public UIScript uiScript;
    bool check;

    public AudioSource source;
    public AudioClip clip;

    // Use this for initialization
    void Start () {
        check = false;
        carScript = GetComponent<RCCCarControllerV2>();
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.collider.tag=="Hardle" && !check)
        {
            source.PlayOneShot(clip);
            check = true;
            Invoke("CheckTrue",2f);
            speed = carScript.speed;
            if (speed<40f)
            {
                slider.value -= 30f;
            }
            else if (speed > 40f && speed < 70f)
            {
                slider.value -= 60f;
            }
            else if(speed>70f)
            {
                slider.value -= 100f;
            }
        }
        // This check runs on every collision, not only on collisions that do damage.
        if (slider.value<1f)
        {
            uiScript.Dia_Failed();
        }
    }

    void CheckTrue()
    {
        check = false;
    }
}
