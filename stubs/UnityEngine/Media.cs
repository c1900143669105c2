//Substitut de Unity 4 (UnityEngine): render, so i animacio; no hi ha pantalla ni altaveu
using System;

namespace UnityEngine {

	public class Renderer : Component {

		public bool enabled = true;
	}

	public class Material : Object {
	}

	public static class RenderSettings {

		public static bool fog;
		public static Color fogColor;
		public static float fogDensity;
	}

	//Dibuix de l'editor: es descarta
	public static class Gizmos {

		public static Color color;

		public static void DrawCube (Vector3 center, Vector3 size) {
		}

		public static void DrawLine (Vector3 from, Vector3 to) {
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {

		public bool mute;

		//Sense altaveu: una linia a la consola
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
			Console.WriteLine("Sound: " + clip.name);
		}
	}

	public class Animation : Behaviour {

		string playing;

		public void CrossFade (string animation) {
			playing = animation;
		}

		public bool IsPlaying (string name) {
			// True until the next CrossFade; in Unity it turns false when a non-looping clip ends.
			return playing == name;
		}
	}
}
