using System.Linq;
using UnityEngine;

// Level 0: three menu pages, and a backdrop whose two DotProducts watch a target in front and one behind.
public static class Menu
{
	public static Transition Pages;

	public static void Build()
	{
		GameObject menu = Scene.Make("Menu");
		menu.AddComponent<AudioSource>();
		Pages = menu.AddComponent<Transition>();
		Pages.MenuesObject = new[] { "Main", "Levels", "Settings" }.Select(page => Scene.Make(page)).ToArray();
		Pages.buttonSound = new AudioClip { name = "click" };
		GameObject backdrop = Scene.Make("Backdrop");
		backdrop.AddComponent<DotProduct>().other = Scene.Make("Front", new Vector3(0, 0, 5)).transform;
		backdrop.AddComponent<DotProduct>().other = Scene.Make("Behind", new Vector3(0, 0, -5)).transform;
		Scene.Script = Pages;
		Scene.Buttons.Clear();
	}

	public static string Describe() => "pages: " + string.Join(" ", Pages.MenuesObject.Select(p => p.activeSelf ? "[" + p.name + "]" : p.name));
}
