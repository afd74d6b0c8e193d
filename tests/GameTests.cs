using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is shared: one test at a time, each from empty PlayerPrefs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance for every test, so saved scores and unlocks never carry from one
	/// test to the next.
	/// </summary>
	public GameTests() => Host.ClearPrefs();

	static void Load(int level)
	{
		Scene.Start(level);
		// One frame gives the new scene's scripts Awake and Start before anything is checked.
		Host.Step();
	}

	static void Click(string button)
	{
		// Click returns false for a hidden button or a method the script lacks, so a misnamed
		// button fails the test instead of doing nothing.
		Assert.True(Scene.Click(button));
		Host.Step();
	}

	static void Wait(float seconds)
	{
		// Rounded to whole frames: 2.9 s is 145 frames and 0.1 s is 5.
		for (int i = 0; i < Math.Round(seconds / Host.Frame); i++)
			Host.Step();
	}

	static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		action();
		Console.SetOut(console);
		return output.ToString();
	}

	static bool[] Shown(GameObject[] objects) => objects.Select(o => o.activeSelf).ToArray();

	[Fact]
	public void MenuPagesWithSoundAndHides()
	{
		Load(0);
		// From the first page, ShowNext shows only the second and plays the click sound.
		Assert.Contains("(sound: click)", Output(() => Click("ShowNext")));
		Assert.Equal(new[] { false, true, false }, Shown(Menu.Pages.MenuesObject));
		Click("ShowPrevious");
		Click("offObject");
		Assert.Equal(new[] { false, false, false }, Shown(Menu.Pages.MenuesObject));
		Click("ShowNext");
		Click("offAllObject");
		Assert.Equal(new[] { false, false, false }, Shown(Menu.Pages.MenuesObject));
	}

	[Fact]
	public void MenuAndGarageWrapAtBothEnds()
	{
		Load(0);
		Click("ShowPrevious");
		// ShowPrevious from the first page wraps to the last, and ShowNext from there wraps back
		// to the first; the garage does the same with its four vehicles.
		Assert.Equal(new[] { false, false, true }, Shown(Menu.Pages.MenuesObject));
		Click("ShowNext");
		Assert.Equal(new[] { true, false, false }, Shown(Menu.Pages.MenuesObject));
		Load(1);
		Click("PreviousButton");
		Assert.Equal(new[] { false, false, false, true }, Shown(Garage.Buy.Vehicles));
		Click("NextButton");
		Assert.Equal(new[] { true, false, false, false }, Shown(Garage.Buy.Vehicles));
	}

	[Fact]
	public void GarageShowsVehiclePriceButtonScoreAndStats()
	{
		PlayerPrefs.SetInt("totalScore", 700);
		Load(1);
		Click("NextButton");
		Wait(5);
		VehicleSelectionBuy buy = Garage.Buy;
		Assert.Equal(new[] { false, true, false, false }, Shown(buy.Vehicles));
		Assert.Equal("$    1000", buy.price.text);
		Assert.True(buy.price.transform.parent.gameObject.activeSelf);
		Assert.True(buy.unLockBtn.activeSelf);
		Assert.False(buy.playButton.activeSelf);
		Assert.Equal("700", buy.myScore.text);
		Assert.Equal(55, buy.topSpeed.value, 0.5f);
		Assert.Equal(65, buy.handling.value, 0.5f);
		Assert.Equal(40, buy.breaking.value, 0.5f);
	}

	[Fact]
	public void UnlockSpendsTheScoreOnlyWhenItIsEnough()
	{
		PlayerPrefs.SetInt("totalScore", 1200);
		Load(1);
		Click("NextButton");
		Click("NextButton");
		Click("Unlock");
		Assert.Equal(1200, PlayerPrefs.GetInt("totalScore"));
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockVehicle2"));
		Assert.True(Garage.Buy.nohaveCash.activeSelf);
		// The message stays about three seconds: still shown after the click's frame plus 145
		// frames (2.92 s), hidden 5 frames later (3.02 s).
		Wait(2.9f);
		Assert.True(Garage.Buy.nohaveCash.activeSelf);
		Wait(0.1f);
		Assert.False(Garage.Buy.nohaveCash.activeSelf);

		Click("PreviousButton");
		Click("Unlock");
		// Vehicle 1 costs 1000, so 1200 leaves 200, while vehicle 2 cost more than 1200 and was
		// refused.
		Assert.Equal(200, PlayerPrefs.GetInt("totalScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockVehicle1"));
		Assert.True(Garage.Buy.playButton.activeSelf);
		Assert.False(Garage.Buy.price.transform.parent.gameObject.activeSelf);
		// The free vehicle shows its price panel again after a bought one hid it.
		Click("PreviousButton");
		Assert.Equal("Free", Garage.Buy.price.text);
		Assert.True(Garage.Buy.price.transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void GarageExitsTakeTheChosenVehicleIntoPlayOrGoBack()
	{
		PlayerPrefs.SetInt("UnlockVehicle2", 1);
		Load(1);
		Click("NextButton");
		Click("NextButton");
		// SelectVehicle queues level 2, which loads at the end of the click's Step, so loadedLevel
		// is already 2; one more Step gives the mission's scripts Awake and Start, and the car
		// then shows rickshaw 2, the one picked.
		Click("SelectVehicle");
		Assert.Equal(2, Application.loadedLevel);
		Host.Step();
		Assert.Equal(new[] { false, false, true, false }, Shown(Mission.Car.GetComponent<VehicleSelected>().Rikshaws));

		Load(1);
		// Back asks the ad service for a video ad and returns to the menu.
		Assert.Contains("video ad", Output(() => Click("BtnBack")));
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void OneStopMissionSeatsDropsAndPaysTheReward()
	{
		PlayerPrefs.SetInt("totalScore", 100);
		Load(2);
		Scene.Play(90, () => Mission.Success.activeSelf);
		Assert.True(Mission.Success.activeSelf);
		Assert.Equal(2, Mission.Seated());
		// The starting 100 plus the one-stop reward of 500.
		Assert.Equal(600, PlayerPrefs.GetInt("totalScore"));
		Vector3 walked = GameObject.FindGameObjectWithTag("Dropped1").transform.position;
		Assert.True(Vector3.Distance(walked, GameObject.FindGameObjectWithTag("Des1").transform.position) < 0.5f);
	}

	[Fact]
	public void TwoStopMissionShowsTheSecondDropOnlyAfterTheFirst()
	{
		Load(3);
		// Zones[2] is Drop 2, which the two-stop mission keeps hidden until the first drop is
		// done.
		GameObject second = Mission.Zones[2];
		Scene.Play(90, () => second.activeSelf);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Dropped1"));
		Assert.True(Mission.Info.gameObject.activeSelf);
		Assert.Equal("Go to second Drop Point", Mission.Info.text);
		Assert.True(Mission.Controller.enabled);
		Scene.Play(90, () => Mission.Success.activeSelf);
		Assert.True(Mission.Success.activeSelf);
		Assert.False(Mission.Info.gameObject.activeSelf);
		Assert.Equal(800, PlayerPrefs.GetInt("totalScore"));
	}

	[Fact]
	public void PassengersWalkAtWalkSpeedAndTurnTowardTheirSeat()
	{
		foreach (int level in new[] { 2, 3 })
		{
			Load(level);
			Transform passenger = GameObject.FindGameObjectWithTag("Passenger").transform, seat = GameObject.FindGameObjectWithTag("Seat1").transform;
			// The walker is the passenger's only MonoBehaviour, since Animator and
			// CharacterController are not ones; dynamic reads its fields whichever walker type the
			// mission uses.
			dynamic walker = passenger.gameObject.GetComponent<MonoBehaviour>();
			Scene.Play(90, () => walker.canIWalk);
			Vector3 start = passenger.position;
			Wait(1);
			// One second of walking covers walkSpeed, 2 units, within 0.1.
			Assert.Equal(walker.walkSpeed, Vector3.Distance(start, passenger.position), 0.1f);
			Scene.Play(90, () => walker.canISit);
			Wait(0.5f);
			Vector3 toSeat = (seat.position - passenger.position).normalized;
			// A dot product above 0.95 means facing within about 18 degrees of the seat.
			Assert.True(Vector3.Dot(passenger.rotation * Vector3.forward, toSeat) > 0.95f);
		}
	}

	[Fact]
	public void CrashesCostHealthBySpeedOncePerTwoSecondsUntilFailed()
	{
		Load(2);
		// Boxes overlap in z only when the centres are less than 2.5 apart (car 4, barrier 1), so
		// a frame at z = 30 clears any earlier contact and moving to z = 40 starts a new collision
		// at the chosen speed.
		Action<float> hit = speed =>
		{
			Mission.Car.transform.position = new Vector3(0, 0, 30);
			Host.Step();
			Mission.Controller.speed = speed;
			Mission.Car.transform.position = new Vector3(0, 0, 40);
			Host.Step();
		};
		Assert.Contains("(sound: crash)", Output(() => hit(20)));
		Assert.Equal(70, Mission.Health.value);
		// A hit at 20 km/h cost 30; this second hit within two seconds costs nothing, while the
		// one after the wait, at 50 km/h, costs 60.
		hit(50);
		Assert.Equal(70, Mission.Health.value);
		Wait(2);
		hit(50);
		Assert.Equal(10, Mission.Health.value);
		Assert.False(Mission.Failed.activeSelf);
		Wait(2);
		hit(80);
		Assert.True(Mission.Health.value < 1);
		Assert.True(Mission.Failed.activeSelf);
	}

	[Fact]
	public void LeavingAZoneEarlyRefillsItsSliderAndNothingFires()
	{
		foreach (int level in new[] { 2, 3 })
		{
			Load(level);
			for (int i = 0; i < Mission.Zones.Count; i++)
			{
				// Zones hidden at start are shown by hand; after one second at a zone's centre its
				// hold slider has dropped to between 60 and 80 and shows.
				Mission.Zones[i].SetActive(true);
				Mission.Car.transform.position = Mission.Zones[i].transform.position;
				Wait(1);
				Assert.InRange(Mission.Sliders[i].value, 60, 80);
				Assert.True(Mission.Sliders[i].gameObject.activeSelf);
				// z = -20 is outside every zone, so the next frame sends the exit that refills and
				// hides the slider.
				Mission.Car.transform.position = new Vector3(0, 0, -20);
				Host.Step();
				Assert.Equal(100, Mission.Sliders[i].value);
				Assert.False(Mission.Sliders[i].gameObject.activeSelf);
				Assert.True(Mission.Controller.enabled);
			}
		}
	}

	[Fact]
	public void DropLetsOutOnePassengerForOneSeatedAndTwoForTwo()
	{
		foreach (int seated in new[] { 1, 2 })
		{
			Load(2);
			// The seated count is set directly and the drop's slider emptied, so the very next
			// frame lets passengers out.
			Mission.Zones[0].GetComponent<OneToOneParkPick>().aPassengerSat = seated;
			Mission.Zones[1].SetActive(true);
			Mission.Sliders[1].value = 0;
			Host.Step();
			Assert.NotNull(GameObject.FindGameObjectWithTag("Dropped1"));
			Assert.Equal(seated == 2, GameObject.FindGameObjectWithTag("Dropped2") != null);
		}
	}

	[Fact]
	public void WheelsTurnWithSpeedAndCockpitTakesItsSeat()
	{
		Load(2);
		Assert.Equal(new Vector3(-0.444f, 1.2f, 1.208f), Mission.Cockpit.transform.localPosition);
		Quaternion still = Mission.Wheels[0].transform.rotation;
		Host.Step();
		// At speed 0 a frame leaves the wheel's rotation unchanged; at 40 km/h it turns.
		Assert.Equal(still, Mission.Wheels[0].transform.rotation);
		Mission.Controller.speed = 40;
		Host.Step();
		Assert.NotEqual(still, Mission.Wheels[0].transform.rotation);
	}

	[Fact]
	public void DotProductLogsTargetInFrontPositiveAndBehindNegative()
	{
		Scene.Start(0);
		// The front target at z = 5 must log 5 and the one behind at z = -5 must log -5, one line
		// each, in the order the components were added.
		Assert.Equal(new[] { "5", "-5" }, Output(Host.Step).Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
	}
}
