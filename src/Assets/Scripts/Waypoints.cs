/*
 * Marks a waypoint linked to a next one, publishes the one flagged isStart in a static, and draws
 * a cube and link in the editor.
 */
using UnityEngine;

public class Waypoints : MonoBehaviour {

	public static Waypoints start;
	public Waypoints next;
	public bool isStart;
	public bool controlY;
	
	void Awake() {
		if(!next)
			Debug.LogWarning("This waypoint is not connected!");
		
		if(isStart)
			start = this;
	}
	
	void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Gizmos.DrawCube(this.transform.position, new Vector3(0.5f, 0.5f, 0.5f));
		if(next) {
			Gizmos.color = Color.green;
			Gizmos.DrawLine(this.transform.position, next.transform.position);
		}
	}

}
