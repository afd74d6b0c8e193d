/*
 * Builds the two passenger missions in code and plays the player's part in them. Build fills the
 * static fields and lists that Steer, Drive and Describe read, so it must run, through Host.Load,
 * before any of them. It clears Zones, Sliders and Wheels first because they outlive a level. Zone
 * wires every zone script with Camera, Controller and Body, so the camera and car are made before
 * any zone. Steer moves the car each frame toward the zone whose marker shows, and Drive prints
 * Describe once a simulated second until a dialog appears or 90 seconds pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Levels 2 and 3: the car, two passengers at the pick zone, a barrier on the way, and one drop zone
// (onetoone) or two (onetotwo), laid along the z axis.
public static class Mission
{
	/// <summary>
	/// In km/h, like the controller's speed field: 30 km/h is 30 / 3.6 ≈ 8.33 units a second, so
	/// about 0.167 units in a 0.02 s frame.
	/// </summary>
	const float Speed = 30;
	static GameObject Camera;
	static Rigidbody Body;
	public static GameObject Car, Success, Failed;
	public static RCCCarControllerV2 Controller;
	public static RCCCockpitCamera Cockpit;
	public static Slider Health;
	public static Text Info;
	/// <summary>
	/// Set by Build to read the live aPassengerSat of whichever pick script the mission uses, since
	/// the two missions have different pick types.
	/// </summary>
	public static Func<int> Seated;
	/// <summary>
	/// Zones and Sliders run in parallel, because Zone adds a zone and its hold slider together:
	/// index 0 is the pick, then the drop or drops in the order made. Describe and the tests index
	/// one list by the other's position.
	/// </summary>
	public static readonly List<GameObject> Zones = new List<GameObject>(), Wheels = new List<GameObject>();
	public static readonly List<Slider> Sliders = new List<Slider>();

	public static void Build(bool two)
	{
		Zones.Clear();
		Sliders.Clear();
		Wheels.Clear();
		Camera = Scene.Make("Main Camera", new Vector3(0, 3, -6));
		Camera.AddComponent<RCCCarCamera>();
		Camera.AddComponent<RCCCamManager>();
		Camera.AddComponent<SmoothFollow>().enabled = false;

		Car = Scene.Make("Car", tag: "Player");
		Car.AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
		Body = Car.AddComponent<Rigidbody>();
		Controller = Car.AddComponent<RCCCarControllerV2>();
		// The four rickshaw bodies are children of the car; Describe names the first one that is
		// active.
		Car.AddComponent<VehicleSelected>().Rikshaws = Enumerable.Range(0, 4).Select(i => Scene.Make("Rickshaw " + i, default, Car.transform)).ToArray();
		for (int i = 0; i < 4; i++)
		{
			// Wheels 0 and 1 sit at x = -1 and wheels 2 and 3 at x = 1; even indices at z = 1.2
			// and odd ones at z = -1.2, so wheel 0 is at (-1, 0, 1.2).
			Wheels.Add(Scene.Make("Wheel " + i, new Vector3(i < 2 ? -1 : 1, 0, i % 2 == 0 ? 1.2f : -1.2f), Car.transform));
			Wheels[i].AddComponent<RotateTire>().carScript = Controller;
		}
		Cockpit = Scene.Make("Cockpit camera", default, Car.transform).AddComponent<RCCCockpitCamera>();
		// A trigger at the car's right side, 1.5 units out, tagged RightDoor; the counter type on
		// it follows the mission.
		GameObject door = Scene.Make("Right door", new Vector3(1.5f, 0, 0), Car.transform, "RightDoor");
		door.AddComponent<BoxCollider>().isTrigger = true;
		if (two)
			door.AddComponent<OneToTwoPassengerCounter>();
		else
			door.AddComponent<OneToOnePassengerCounter>();
		// The seats are tagged Seat1 and Seat2, the tags the tests look up.
		Scene.Make("Seat 1", new Vector3(0.5f, 1, 0), Car.transform, "Seat1");
		Scene.Make("Seat 2", new Vector3(-0.5f, 1, 0), Car.transform, "Seat2");

		UIScript ui = Scene.Make("UI").AddComponent<UIScript>();
		ui.successDialog = Success = Scene.Make("Success dialog", active: false);
		ui.failedDialog = Failed = Scene.Make("Failed dialog", active: false);
		ui.infoText = Info = Scene.Make("Info text", active: false).AddComponent<Text>();
		// The reward paid on success: in the one-stop test a saved score of 100 becomes 600.
		ui.reward = two ? 800 : 500;
		Health = Scene.Make("Health").AddComponent<Slider>();
		Health.value = 100;
		// Wire matches by name, so each property of the anonymous object must name a public field
		// of VehicleDamage.
		Scene.Wire(Car.AddComponent<VehicleDamage>(), new { slider = Health, uiScript = ui, source = Car.AddComponent<AudioSource>(), clip = new AudioClip { name = "crash" } });

		// The barrier at z = 40 lies between the pick zone at 20 and the first drop at 60, so the
		// car crosses it on the way.
		Scene.Make("Barrier", new Vector3(0, 0, 40), tag: "Hardle").AddComponent<BoxCollider>();
		Scene.Make("Destination 1", new Vector3(8, 0, 60), tag: "Des1");
		// Beside the only drop in the one-stop mission (z 62 next to 60), or beside the second
		// drop at 100 in the two-stop one.
		Scene.Make("Destination 2", new Vector3(8, 0, two ? 102 : 62), tag: "Des2");
		for (int i = 1; i <= 2; i++)
		{
			// Named Passenger1 and Passenger2 with no space, which are the names instName, load1
			// and load2 ask Resources.Load for; AddPrefab takes them out of the scene, so they
			// never run themselves.
			GameObject prefab = Scene.Make("Passenger" + i, tag: "Dropped" + i);
			prefab.AddComponent<Animator>();
			prefab.AddComponent<WalkTowardDestination>().desNumber = i;
			Host.AddPrefab(prefab);
		}

		if (two)
		{
			OneToTwoLookAT look = Scene.Make("Markers").AddComponent<OneToTwoLookAT>();
			// The pick zone at z = 20 becomes Zones[0].
			OneToTwoParkPick pick = Zone<OneToTwoParkPick>("Pick", 20, new { lookAtScript = look });
			pick.passengers = new[] { Walker<OneToTwoWalkTowardGate>(1, pick), Walker<OneToTwoWalkTowardGate>(2, pick) };
			// The lambda captures pick, so each call reads the current count rather than a copy.
			Seated = () => pick.aPassengerSat;
			look.pick = pick.gameObject;
			// Drop 1 at z 60 becomes Zones[1] and Drop 2 at z 100 becomes Zones[2]; each gets two
			// spawn points one unit apart.
			look.drop = Zone<OneToTwoParkDropFirst>("Drop 1", 60, new { insPoint = Spawn(60), insPoint2 = Spawn(61), pickScript = pick, lookAtScript = look, instName = "Passenger1" }).gameObject;
			look.drop2 = Zone<OneToTwoParkDropSecond>("Drop 2", 100, new { insPoint = Spawn(100), insPoint2 = Spawn(101), pickScript = pick, uiScript = ui, lookAtScript = look, instName = "Passenger2" }).gameObject;
		}
		else
		{
			OneToOneLookAT look = Scene.Make("Markers").AddComponent<OneToOneLookAT>();
			OneToOneParkPick pick = Zone<OneToOneParkPick>("Pick", 20, new { arrowScript = look });
			pick.passengers = new[] { Walker<OneToOneWalkTowardGate>(1, pick), Walker<OneToOneWalkTowardGate>(2, pick) };
			Seated = () => pick.aPassengerSat;
			look.pick = pick.gameObject;
			look.drop = Zone<OneToOneParkDrop>("Drop", 60, new { insPoint = Spawn(60), insPoint2 = Spawn(61), pickScript = pick, uiScript = ui, winTime = 5, load1 = "Passenger1", load2 = "Passenger2" }).gameObject;
		}
		Scene.Script = ui;
		Scene.Buttons.Clear();
	}

	// A zone: trigger box, the marker's first child that the LookAT script hides, a map marker and a hold slider.
	static T Zone<T>(string name, float z, object fields) where T : MonoBehaviour, new()
	{
		GameObject zone = Scene.Make(name, new Vector3(0, 0, z));
		// Made as the zone's first child, which is the child that the LookAT scripts' GetChild(0)
		// hides.
		Scene.Make(name + " arrow", new Vector3(0, 4, 0), zone.transform);
		zone.AddComponent<MapMarker>();
		BoxCollider box = zone.AddComponent<BoxCollider>();
		box.isTrigger = true;
		// Against the car's 2 × 2 × 4 box, the two overlap when the centres are less than 4 apart
		// in x, 3 in y and 5 in z.
		box.size = new Vector3(6, 4, 6);
		Slider slider = Scene.Make(name + " slider", active: false).AddComponent<Slider>();
		slider.value = 100;
		T script = zone.AddComponent<T>();
		Scene.Wire(script, new { sliderGob = slider.gameObject, slider, mainCamera = Camera, carScript = Controller, carRigidbody = Body });
		// The shared fields go first and the zone's own fields second, so a field named in both
		// takes the second value.
		Scene.Wire(script, fields);
		Zones.Add(zone);
		Sliders.Add(slider);
		return script;
	}

	static T Walker<T>(int seat, object parkScript) where T : MonoBehaviour, new()
	{
		// The walkers start at x = 6 and z = 19 or 21, beside the pick zone; seat 1 is made first,
		// so a tag lookup for Passenger finds it.
		GameObject passenger = Scene.Make("Passenger " + seat, new Vector3(6, 0, 17 + 2 * seat), tag: "Passenger");
		passenger.AddComponent<CharacterController>().size = new Vector3(0.5f, 2, 0.5f);
		passenger.AddComponent<Animator>();
		T walker = passenger.AddComponent<T>();
		Scene.Wire(walker, new { parkScript, walkSpeed = 2, seatNumber = seat, sittingSpeed = 2, distroyTime = 1f });
		return walker;
	}

	static Transform Spawn(float z) => Scene.Make("Spawn point", new Vector3(3, 0, z)).transform;

	/// <summary>
	/// Destroy removes a MapMarker component from its object once the delay is over, so after the
	/// pick's marker is destroyed GetComponent finds none and that zone is skipped.
	/// </summary>
	static GameObject Target => Zones.FirstOrDefault(zone => zone.activeSelf && zone.GetComponent<MapMarker>() is MapMarker marker && marker.enabled);
	static bool Over => Success.activeSelf || Failed.activeSelf;

	// The player: drives toward the zone whose marker shows while the controller lets it, and waits there.
	public static void Steer()
	{
		Transform car = Car.transform;
		GameObject zone = Target;
		// The car holds still while the controller is disabled, when no marker shows, or once it
		// is within 0.01 of the zone's centre.
		bool drive = Controller.enabled && zone != null && Vector3.Distance(car.position, zone.transform.position) > 0.01f;
		Controller.speed = drive ? Speed : 0;
		if (drive)
		{
			car.rotation = Quaternion.LookRotation(zone.transform.position - car.position);
			// MoveTowards lands exactly on the centre when less than one step away, and the next
			// frame's 0.01 check then stops the car there.
			car.position = Vector3.MoveTowards(car.position, zone.transform.position, Speed / 3.6f * Host.Frame);
		}
	}

	public static void Drive()
	{
		// Each pass plays at most one second and stops early when a dialog opens, so at most 90
		// lines are printed.
		for (int second = 0; second < 90 && !Over; second++)
		{
			Scene.Play(1, () => Over);
			Console.WriteLine(Describe());
		}
	}

	public static string Describe()
	{
		GameObject zone = Target;
		// The slider is found by the zone's index in Zones, through the parallel lists.
		Slider slider = zone == null ? null : Sliders[Zones.IndexOf(zone)];
		return $"{Time.time,5:0.0}s car {Car.transform.position} {Controller.speed:0} km/h {(Controller.enabled ? "driving" : "frozen")}"
			+ $" | marker {zone?.name ?? "none"} slider {slider?.value:0}{(slider && slider.gameObject.activeSelf ? " shown" : "")}"
			+ $" | seated {Seated()} | health {Health.value:0} | {Car.GetComponent<VehicleSelected>().Rikshaws.First(r => r.activeSelf).name}"
			+ (Info.gameObject.activeSelf ? $" | info \"{Info.text}\"" : "") + (Success.activeSelf ? " | SUCCESS dialog" : "") + (Failed.activeSelf ? " | FAILED dialog" : "");
	}
}
