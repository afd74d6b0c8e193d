/*
 * Builds the garage scene in code and reads it back as text. Build makes one object with an
 * AudioSource and the VehicleSelectionBuy script, fills the script's public fields with new
 * vehicles, sliders, texts and buttons, and registers it as Scene.Script with its Unlock and
 * SelectVehicle buttons, so that a hidden one can't be clicked. Describe then prints which of
 * those objects are shown.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Level 1: the garage with four vehicles, their stat sliders, score and price, and its buttons.
public static class Garage
{
	public static VehicleSelectionBuy Buy;

	public static void Build()
	{
		GameObject garage = Scene.Make("Garage");
		garage.AddComponent<AudioSource>();
		Buy = garage.AddComponent<VehicleSelectionBuy>();
		Buy.Vehicles = Enumerable.Range(0, 4).Select(i => Scene.Make("Rickshaw " + i)).ToArray();
		Buy.loading = Scene.Make("Loading screen");
		Buy.topSpeed = Scene.Make("Top speed").AddComponent<Slider>();
		Buy.handling = Scene.Make("Handling").AddComponent<Slider>();
		Buy.breaking = Scene.Make("Braking").AddComponent<Slider>();
		Buy.myScore = Scene.Make("Score").AddComponent<Text>();
		Buy.unLockBtn = Scene.Make("Unlock button");
		Buy.playButton = Scene.Make("Play button");
		// The price text gets its own parent panel because Describe and the tests read whether
		// that panel is shown.
		Buy.price = Scene.Make("Price", default, Scene.Make("Price panel").transform).AddComponent<Text>();
		Buy.nohaveCash = Scene.Make("No cash message", active: false);
		Scene.Script = Buy;
		Scene.Buttons.Clear();
		Scene.Buttons["Unlock"] = Buy.unLockBtn;
		Scene.Buttons["SelectVehicle"] = Buy.playButton;
	}

	public static string Describe()
	{
		string shown = string.Join(" ", Buy.Vehicles.Where(v => v.activeSelf).Select(v => v.name));
		string button = Buy.unLockBtn.activeSelf ? "Unlock" : Buy.playButton.activeSelf ? "Play" : "no button";
		return $"{shown} | price \"{Buy.price.text}\" panel {(Buy.price.transform.parent.gameObject.activeSelf ? "shown" : "hidden")} | {button}"
			+ $" | score {Buy.myScore.text} | speed {Buy.topSpeed.value:0} handling {Buy.handling.value:0} braking {Buy.breaking.value:0}"
			+ (Buy.nohaveCash.activeSelf ? " | no cash!" : "");
	}
}
