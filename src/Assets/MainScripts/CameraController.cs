/*
 * Each frame casts 0.25-unit rays along the object's local left, then right, axis and logs a hit;
 * the right ray runs only if the left misses.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	/// <summary>
	/// -1 sets every bit, so the rays test all layers.
	/// </summary>
	private LayerMask layerMask = -1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		RaycastHit hit = new RaycastHit();

		if (Physics.Raycast(transform.position, transform.TransformDirection(-Vector3.right), out hit, 0.25f, layerMask)){
			Debug.Log("choca a la izquierda");
		}

		else if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.right), out hit, 0.25f, layerMask)){
			Debug.Log("choca a la derecha");
		}
		
	}
}
