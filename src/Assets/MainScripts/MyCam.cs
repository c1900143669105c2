/*
 * Each LateUpdate this places the camera 1.5 units from a target, easing its yaw toward the
 * target's yaw. When a short upward ray from the target hits something, the yaw jumps to a fixed
 * -100. Only the position is set here.
 */
using UnityEngine;


public class MyCam : MonoBehaviour {

	public GameObject target;
	private float xDeg;
    private float yDeg;
	private float rotationDampening = 10.0f;

	// Use this for initialization
	void Start () {
		var angles = this.transform.eulerAngles;
		this.xDeg = angles.y;
		this.yDeg = angles.x;
	}
	
	// Update is called once per frame
	void LateUpdate()
	{	
		float targetRotationAngle = this.target.transform.eulerAngles.y;

		float currentRotationAngle = this.transform.eulerAngles.y;

		RaycastHit hit;

		//Mirem a dalt
		bool touchAnObject = Physics.Raycast(target.transform.position,target.transform.TransformDirection(Vector3.up),out hit,0.09f,1 << 9);

		// The ray is 0.09 units long and tests only layer 9, because the mask is 1 << 9.
		if (touchAnObject){
			Debug.Log("alguna vez");
			xDeg = -100;
			yDeg = ClampAngle(yDeg,-80, 80);
		}

		else{
			// LerpAngle takes the shortest way round. With dampening 10 and a delta time of 0.02,
			// the yaw closes 20% of the gap each frame.
			xDeg = Mathf.LerpAngle(currentRotationAngle, targetRotationAngle, rotationDampening * Time.deltaTime);
			yDeg = ClampAngle(yDeg,-80, 80);
		}

		Quaternion rotacioenobjecte = Quaternion.Euler(yDeg,xDeg,0);
		this.transform.position = this.target.transform.position - rotacioenobjecte * Vector3.forward * 1.5f;

	}


	private float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}


}
