//Substitut del pont Android de Unity 4 (AndroidJavaClass, AndroidJavaObject): no hi ha Java; cada crida es una linia a la consola
using System;

namespace UnityEngine {

	public class AndroidJavaObject : IDisposable {

		internal string javaClass;

		internal AndroidJavaObject () {
		}

		public AndroidJavaObject (string className, params object[] args) {
			javaClass = className;
			Console.WriteLine("Java: new " + className + "(" + string.Join(", ", args) + ")");
		}

		public void Call (string methodName, params object[] args) {
			Console.WriteLine("Java: " + javaClass + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public void Dispose () {
		}

		public override string ToString () {
			return javaClass;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {

		public AndroidJavaClass (string className) {
			javaClass = className;
		}

		public T GetStatic<T> (string fieldName) {
			// Reads no Java field, unlike Unity; it returns an object named after the field.
			return (T) (object) new AndroidJavaObject { javaClass = javaClass + "." + fieldName };
		}
	}
}
