//Substitut de Unity 4 (UnityEngine): el bucle de fotogrames, les escenes, el temps, l'entrada, les preferencies i els recursos
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	//El que fa l'amfitrio: fotogrames, escenes i sortida
	public static class Engine {

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(Object obj, float time)> destroys = new List<(Object obj, float time)>();
		internal static string levelToLoad;

		//Constructor d'escenes de l'amfitrio
		public static Action<string> sceneLoader;

		public static bool quit;

		public static void Run (int frames) {
			for (int frame = 0; frame < frames; frame++) {
				// Every frame is a fixed 1/30 second scaled by timeScale, unlike Unity, where
				// deltaTime is the measured frame time.
				Time.deltaTime = Time.timeScale / 30f;
				Time.time += Time.deltaTime;
				// Awake runs at the start of the next frame for components added since, unlike
				// Unity, which calls Awake inside AddComponent.
				List<MonoBehaviour> added = Behaviours().FindAll(b => !b.awoken);
				foreach (MonoBehaviour b in added) {
					b.awoken = true;
					Call(b, "Awake");
				}
				foreach (MonoBehaviour b in Behaviours().FindAll(b => b.awoken && !b.started && b.enabled)) {
					b.started = true;
					Call(b, "Start");
				}
				Physics.SendTriggers();
				foreach (string message in new[] { "Update", "LateUpdate" }) {
					foreach (MonoBehaviour b in Behaviours()) {
						if (b.started && b.enabled && !b.destroyed) Call(b, message);
					}
				}
				Input.keysDown.Clear();
				List<(Object obj, float time)> due = destroys.FindAll(d => d.time <= Time.time);
				destroys.RemoveAll(d => d.time <= Time.time);
				foreach ((Object obj, float time) d in due) {
					d.obj.DestroyNow();
				}
				if (levelToLoad != null) {
					string level = levelToLoad;
					levelToLoad = null;
					foreach (GameObject o in objects.ToArray()) {
						o.DestroyNow();
					}
					Application.loadedLevelName = level;
					sceneLoader(level);
				}
			}
		}

		public static void Reset () {
			objects.Clear();
			destroys.Clear();
			levelToLoad = null;
			quit = false;
			Application.loadedLevelName = "";
			Time.time = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			PlayerPrefs.DeleteAll();
			Input.Reset();
			Physics.Reset();
		}

		static List<MonoBehaviour> Behaviours () {
			return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		//Envia el missatge a tots els scripts de l'objecte
		internal static void Send (GameObject target, string message, object argument) {
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToArray()) {
				Call(b, message, argument);
			}
		}

		//Crida el metode pel nom, public o privat, com fa Unity
		internal static void Call (Component target, string message, params object[] arguments) {
			MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : arguments, null);
			}
		}
	}

	public static class Application {

		public static string loadedLevelName { get; internal set; } = "";

		//Es carrega al final del fotograma
		public static void LoadLevel (string name) {
			Engine.levelToLoad = name;
		}

		public static void Quit () {
			Engine.quit = true;
		}
	}

	public static class Time {

		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum KeyCode {
		Escape = 27
	}

	public static class Input {

		static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static HashSet<int> buttons = new HashSet<int>();

		public static float GetAxis (string axisName) {
			// Returns exactly the value the host set, with no smoothing, and 0 for an axis never
			// set, unlike Unity, which throws for an axis not defined in its input settings.
			return axes.GetValueOrDefault(axisName);
		}

		public static bool GetKeyDown (KeyCode key) {
			return keysDown.Contains(key);
		}

		public static bool GetMouseButton (int button) {
			return buttons.Contains(button);
		}

		public static void SetAxis (string axisName, float value) {
			axes[axisName] = value;
		}

		//Premuda nomes el proper fotograma
		public static void SetKeyDown (KeyCode key) {
			keysDown.Add(key);
		}

		public static void SetMouseButton (int button, bool down) {
			if (down) buttons.Add(button); else buttons.Remove(button);
		}

		internal static void Reset () {
			axes.Clear();
			keysDown.Clear();
			buttons.Clear();
		}
	}

	//En memoria
	public static class PlayerPrefs {

		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}

		public static int GetInt (string key) {
			return ints.GetValueOrDefault(key);
		}

		public static bool HasKey (string key) {
			return ints.ContainsKey(key);
		}

		public static void DeleteAll () {
			ints.Clear();
		}
	}

	public static class Debug {

		public static void Log (object message) {
			Console.WriteLine(message);
		}

		public static void LogWarning (object message) {
			Console.WriteLine("Warning: " + message);
		}
	}

	//No hi ha dispositiu
	public static class Handheld {

		public static void StartActivityIndicator () {
		}
	}

	public static class GUIUtility {

		public static int hotControl;
	}

	public static class Resources {

		//Un GameObject buit amb el nom de l'asset de Assets/Resources, copiat al costat del build; null si no hi es
		public static Object Load (string path) {
			if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path + ".prefab"))) {
				return null;
			}
			GameObject asset = new GameObject(Path.GetFileName(path));
			Engine.objects.Remove(asset);
			return asset;
		}
	}
}
