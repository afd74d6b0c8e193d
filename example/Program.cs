// The start: does the engine's part for the game's scenes. It builds a scene's objects in code,
// steps frames, clicks the buttons named on the command line and drives the car as a player would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scene
{
	public static readonly string[] Names = { "menu", "garage", "onetoone", "onetotwo" };
	// The component whose public methods the scene's buttons call, and the buttons that can hide.
	public static MonoBehaviour Script;
	public static readonly Dictionary<string, GameObject> Buttons = new Dictionary<string, GameObject>();

	public static void Main(string[] args)
	{
		int level = Array.IndexOf(Names, args.FirstOrDefault());
		if (level < 0)
		{
			Console.WriteLine("usage: dotnet run --project example -- menu|garage|onetoone|onetotwo [button ...]");
			return;
		}
		Start(level);
		Play(1);
		Console.WriteLine(Describe());
		foreach (string button in args.Skip(1))
		{
			Console.WriteLine("> " + button);
			if (!Click(button))
				continue;
			Play(1);
			Console.WriteLine(Describe());
		}
		if (Application.loadedLevel >= 2)
			Mission.Drive();
	}

	public static void Start(int level)
	{
		Host.Levels[0] = Menu.Build;
		Host.Levels[1] = Garage.Build;
		Host.Levels[2] = () => Mission.Build(false);
		Host.Levels[3] = () => Mission.Build(true);
		Host.Load(level);
	}

	// Plays frames for that many seconds, or until the condition holds; in a mission the player drives.
	public static void Play(float seconds, Func<bool> until = null)
	{
		for (int i = 0; i < Math.Round(seconds / Host.Frame) && until?.Invoke() != true; i++)
		{
			if (Application.loadedLevel >= 2)
				Mission.Steer();
			Host.Step();
		}
	}

	public static bool Click(string button)
	{
		if (Buttons.TryGetValue(button, out GameObject shown) && !shown.activeSelf)
		{
			Console.WriteLine(button + " is hidden and can't be clicked");
			return false;
		}
		if (Script.GetType().GetMethod(button) == null)
		{
			Console.WriteLine("no button " + button + " in " + Names[Application.loadedLevel]);
			return false;
		}
		Host.Send(Script, button);
		return true;
	}

	public static string Describe() => Application.loadedLevel == 0 ? Menu.Describe() : Application.loadedLevel == 1 ? Garage.Describe() : Mission.Describe();

	public static GameObject Make(string name, Vector3 position = default, Transform parent = null, string tag = "Untagged", bool active = true)
	{
		GameObject made = new GameObject(name) { tag = tag };
		made.transform.parent = parent;
		made.transform.localPosition = position;
		made.SetActive(active);
		return made;
	}

	// Sets a script's public fields by name, as a scene file does.
	public static void Wire(object script, object fields)
	{
		foreach (var field in fields.GetType().GetProperties())
			script.GetType().GetField(field.Name).SetValue(script, field.GetValue(fields));
	}
}
