//Substitut de Unity 4 (UnityEngine): Object, Component, Behaviour, MonoBehaviour, GameObject i Transform
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {

		public virtual string name { get; set; }

		internal bool destroyed;

		//Fals si es null o destruit, com a Unity
		public static implicit operator bool (Object o) {
			return o is not null && !o.destroyed;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			if (original == null) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			// The clone is an empty GameObject with only a transform, unlike Unity, which copies
			// the original's components and children.
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		//Es destrueix al final del fotograma o passats t segons de joc
		public static void Destroy (Object obj, float t = 0f) {
			Engine.destroys.Add((obj, Time.time + t));
		}

		internal virtual void DestroyNow () {
			destroyed = true;
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody>(); }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public bool CompareTag (string tag) {
			return gameObject.tag == tag;
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal override void DestroyNow () {
			if (destroyed) return;
			base.DestroyNow();
			gameObject.components.Remove(this);
			if (this is MonoBehaviour) Engine.Call(this, "OnDestroy");
		}
	}

	public class Behaviour : Component {

		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		internal bool awoken;
		internal bool started;
	}

	public sealed class GameObject : Object {

		public string tag = "Untagged";
		public int layer;
		internal List<Component> components = new List<Component>();

		public Transform transform { get; private set; }

		public GameObject (string name = "New Game Object") {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		//Primer els de l'objecte, despres els fills en profunditat i en l'ordre que es van afegir
		public T[] GetComponentsInChildren<T> () where T : Component {
			List<T> found = components.OfType<T>().ToList();
			foreach (Transform child in transform.children) {
				found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			// Accepts any tag string and gives null when no object has it, unlike Unity, which
			// throws for a tag not defined in its tag manager.
			return Engine.objects.Find(o => o.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.objects.FindAll(o => o.tag == tag).ToArray();
		}

		internal override void DestroyNow () {
			if (destroyed) return;
			base.DestroyNow();
			Engine.objects.Remove(this);
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.DestroyNow();
			}
			transform.parent = null;
			foreach (Component component in components.ToArray()) {
				component.DestroyNow();
			}
		}
	}

	//La posicio i la rotacio son del mon; el pare nomes fa la jerarquia
	public class Transform : Component {

		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public void Rotate (float xAngle, float yAngle, float zAngle, Space relativeTo) {
			Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
			rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
		}

		public Vector3 TransformDirection (Vector3 direction) {
			return rotation * direction;
		}

		public Vector3 InverseTransformPoint (Vector3 position) {
			return Quaternion.Inverse(rotation) * (position - this.position);
		}
	}
}
