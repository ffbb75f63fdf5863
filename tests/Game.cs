// Plays the game through the example's Host, with its saved data in a fresh folder, and keeps what it prints.
using System;
using System.IO;
using Facebook;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Game : IDisposable {
	public const string Camera = "ShoeStandScene/HolderCamera/SceneCamera";
	public const string Canvas = "UiCanvasMainMenu";

	public readonly string data;
	readonly StringWriter output = new StringWriter ();
	readonly StringWriter errors = new StringWriter ();
	readonly TextWriter stdout = Console.Out;
	readonly TextWriter stderr = Console.Error;

	/// <summary>
	/// Each game gets its own empty folder, so saved data never leaks between tests.
	/// </summary>
	public Game () : this (Path.Combine (Path.GetTempPath (), "shoestudio-" + Guid.NewGuid ().ToString ("N"))) {
	}

	public Game (string data) {
		this.data = data;
		Directory.CreateDirectory (data);
		// Set before Host.Start, so saves land under data, where savedXML is later found.
		Environment.SetEnvironmentVariable ("SHOESTUDIO_DATA", data);
		FB.TestReset ();
		// Captured before the start, so startup prints are included.
		Console.SetOut (output);
		Console.SetError (errors);
		// Statics are cleared first, since the host stays loaded between games.
		NewProcess ();
		Host.Start ();
	}

	// What a new process would start with: the game keeps these in statics.
	static void NewProcess () {
		GlobalVariables.unlockAll = false;
		GlobalVariables.unlockAll4Ever = false;
		GlobalVariables.disableGUI = false;
		GlobalVariables.serverDateTime = null;
		Input.TurnOnUserInteraction ();
		ZenvirixCMS.cmsReady = false;
		ZenvirixCMS.bannerReady = false;
	}

	public string Output { get { return output.ToString (); } }
	public string Errors { get { return errors.ToString (); } }

	public void Run (params string[] lines) {
		foreach (string line in lines) Host.Run (line);
	}

	// A new design: the type and heels chosen, the default materials, the type's first parts, and the parts' menu open.
	public void NewDesign (string type, string heels) {
		Run (Camera + " ModelMenager.SetTypeOfShoes " + type, Camera + " ModelMenager.SetHeightOfHeels " + heels,
			Camera + " MaterialMenager.ResetMaterials", Camera + " ModelMenager.ResetSelection", Open ("BuildMode2"));
	}

	// The line that opens that menu, as the button that leads to it does.
	public static string Open (string menu) {
		return Canvas + " MenuManager.ShowMenu " + Canvas + "/" + menu;
	}

	public GameObject Find (string path) {
		return Host.Find (path);
	}

	public T Get<T> (string path) where T : Component {
		return Host.Find (path).GetComponent<T> ();
	}

	public string Text (string path) {
		return Get<UnityEngine.UI.Text> (path).text;
	}

	/// <summary>
	/// The same folder is kept, so a purchase or save survives as it would across a relaunch.
	/// </summary>
	public void Restart () {
		Host.Quit ();
		NewProcess ();
		Host.Start ();
	}

	public void Dispose () {
		Host.Quit ();
		Console.SetOut (stdout);
		Console.SetError (stderr);
		// The host quits before its folder is deleted.
		Directory.Delete (data, true);
	}
}
