//Substitut de Unity 4 (UnityEngine): fisica plana de caixes alineades amb els eixos; res bloqueja, res cau
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	//Una caixa de mida size al voltant de la posicio del seu objecte; no gira
	public class Collider : Component {

		public Vector3 size = Vector3.one;
		public bool isTrigger;

		internal bool Touches (Collider other) {
			Vector3 d = transform.position - other.transform.position;
			return Math.Abs(d.x) * 2f <= size.x + other.size.x && Math.Abs(d.y) * 2f <= size.y + other.size.y && Math.Abs(d.z) * 2f <= size.z + other.size.z;
		}
	}

	public class CharacterController : Collider {

		//Mou l'objecte i avisa de cada collider solid d'un altre objecte que toca
		public void Move (Vector3 motion) {
			transform.position = transform.position + motion;
			foreach (Collider other in Physics.Colliders()) {
				if (other.gameObject != gameObject && !other.isTrigger && Physics.Collide(this, other)) {
					Engine.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = other, gameObject = other.gameObject });
				}
			}
		}
	}

	public class ControllerColliderHit {

		public Collider collider;
		public GameObject gameObject;
	}

	public struct RaycastHit {
	}

	public class Rigidbody : Component {

		public bool freezeRotation;
	}

	public static class Physics {

		static HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void IgnoreLayerCollision (int layer1, int layer2, bool ignore) {
			if (ignore) ignoredLayers.Add(Layers(layer1, layer2)); else ignoredLayers.Remove(Layers(layer1, layer2));
		}

		//Si toca alguna caixa d'una capa de la mascara dins la distancia (des de fora de la caixa)
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
			// hitInfo stays empty; Unity fills in the point, distance and collider.
			hitInfo = new RaycastHit();
			float length = MathF.Sqrt(direction.sqrMagnitude);
			float[] from = { origin.x, origin.y, origin.z };
			float[] step = { direction.x / length, direction.y / length, direction.z / length };
			foreach (Collider c in Colliders()) {
				if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
				float[] center = { c.transform.position.x, c.transform.position.y, c.transform.position.z };
				float[] half = { c.size.x / 2f, c.size.y / 2f, c.size.z / 2f };
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					float t1 = (center[i] - half[i] - from[i]) / step[i], t2 = (center[i] + half[i] - from[i]) / step[i];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter >= 0f && enter <= exit && enter <= distance) return true;
			}
			return false;
		}

		static (int, int) Layers (int a, int b) {
			return (Math.Min(a, b), Math.Max(a, b));
		}

		internal static bool Collide (Collider a, Collider b) {
			return !ignoredLayers.Contains(Layers(a.gameObject.layer, b.gameObject.layer)) && a.Touches(b);
		}

		internal static List<Collider> Colliders () {
			return Engine.objects.SelectMany(o => o.components.OfType<Collider>()).ToList();
		}

		//OnTriggerEnter als dos objectes d'una parella que comenca a tocar-se, un d'ells trigger
		internal static void SendTriggers () {
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					// Only OnTriggerEnter is sent, and no Rigidbody is needed; Unity also sends
					// OnTriggerStay and OnTriggerExit, and needs a Rigidbody on one side.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Collide(a, b)) {
						now.Add((a, b));
						if (!touching.Contains((a, b))) {
							Engine.Send(a.gameObject, "OnTriggerEnter", b);
							Engine.Send(b.gameObject, "OnTriggerEnter", a);
						}
					}
				}
			}
			touching = now;
		}

		internal static void Reset () {
			ignoredLayers.Clear();
			touching.Clear();
		}
	}
}
