// Plain stand-ins for the outside assets that the scripts use, which can't be had here: the car
// controller and its cameras, a follow camera, a minimap marker and an ad service. They hold only the
// members that the scripts call; the example plays the player's part and drives the car.
using UnityEngine;

// The car controller: the player sets speed (km/h) while the controller is enabled.
public class RCCCarControllerV2 : MonoBehaviour
{
	public float speed;
}

public class RCCCarCamera : MonoBehaviour
{
}

public class RCCCamManager : MonoBehaviour
{
}

public class SmoothFollow : MonoBehaviour
{
}

// A minimap marker: shown while enabled.
public class MapMarker : MonoBehaviour
{
}

// The ad service: no ad is shown, the request is only printed.
public static class AdConsoliManager
{
	public static void VideoAds() => Debug.Log("(ad service stand-in: a video ad was asked for)");
}
