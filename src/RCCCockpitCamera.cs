/*
 * Pins its object at one fixed local offset on start.
 */
using UnityEngine;

public class RCCCockpitCamera : MonoBehaviour {

    /// <summary>
    /// Set once only; the empty Update never moves it again.
    /// </summary>
    void Start() => transform.localPosition = new Vector3(-0.444f, 1.2f, 1.208f);
    void Update() { }

}
