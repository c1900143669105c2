//Base dels tests: un motor net, un GameState nou, les escenes de l'amfitrio i la consola capturada
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test class derives from this. Engine and GameState are static, so tests in the assembly
/// run one at a time.
/// </summary>
public abstract class Game {

	protected StringWriter console = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts with an empty capture.
	/// </summary>
	protected Game () {
		NewGame();
		Console.SetOut(console);
	}

	//Sense objectes, preferencies ni GameState
	protected static void NewGame () {
		Engine.Reset();
		// Clearing the private singleton makes the next read of GameState.Instance build a new
		// one, so progress cannot leak between tests. If the field is renamed, GetField returns
		// null and this line throws.
		typeof(GameState).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// Application.LoadLevel goes through this loader.
		Engine.sceneLoader = Scenes.Load;
	}

	protected static GameState game {
		get { return GameState.Instance; }
	}

	//Carrega l'escena al final d'un fotograma i en fa un altre, el dels Start
	protected static void Open (string scene) {
		Application.LoadLevel(scene);
		Engine.Run(2);
	}

	//Com ActionButton.LoadLevel; l'escena es fa sense els Start, per tocar-ne els camps
	protected static void BuildLevel (int level) {
		game.SetCurrentLevel(level);
		Application.LoadLevel(Scenes.LevelScene(level));
		// A single frame loads the level. OpenLevel runs a second frame for Start.
		Engine.Run(1);
	}

	protected static void OpenLevel (int level) {
		BuildLevel(level);
		Engine.Run(1);
	}

	protected static T Get<T> (string name) where T : Component {
		return Scenes.Find(name).GetComponent<T>();
	}

	protected static Transform player {
		get { return GameObject.FindGameObjectWithTag("Player").transform; }
	}

	protected static EnergyBar life {
		get { return Get<EnergyBar>("LifeBar"); }
	}

	//Els objectes vius amb aquest nom
	protected static int Count (string name) {
		// The private list is read by name, like _instance above.
		List<GameObject> objects = (List<GameObject>) typeof(Engine).GetField("objects", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		return objects.Count(o => o.name == name);
	}

	protected static float Distance (Vector3 a, Vector3 b) {
		return MathF.Sqrt((a - b).sqrMagnitude);
	}

	protected string[] Lines () {
		// Output ends with a newline, so the last element is always "". An empty capture gives {
		// "" }.
		return console.ToString().Split(Environment.NewLine);
	}
}
