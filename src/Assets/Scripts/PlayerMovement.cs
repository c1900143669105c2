/*
 * Drives the player along a looped chain of waypoint transforms each frame. It steers toward the
 * current waypoint, while touch stick or keyboard input adds sideways and vertical motion.
 * Obstacle hits start a timed knock-back. Obstacle, bite and toxic hits all go through ReduceLife,
 * which drains the shared energy bar and opens the reload panel when it runs out.
 * RenderingController reads and writes the depth and corner fields to decide what to draw.
 * GameState must hold a level from 1 to 8 when Start runs.
 */
using UnityEngine;
using System.Collections.Generic;
public class PlayerMovement : MonoBehaviour {
	private bool accelerated;
	public GameObject waypointController;
	public List<Transform> waypoints;
	public int currentWaypoint = 0;
	/// <summary>
	/// Per-level base speeds, indexed by level minus one, so level 1 gives 3.5 and level 8 gives
	/// 4.6.
	/// </summary>
	private float[] speedmobile =  { 3.5f, 4f, 4f, 4.1f, 4.2f, 4.3f, 4.5f, 4.6f };
	private float[] speedweb =  { 3.5f, 4.5f, 5f, 5.5f, 6f, 6.5f, 7f, 7.5f };
	public Vector3 currentWaypointPosition;
	public float speed = 3.5f;
	public float turnspeed = 2.5f;
	private Vector3 moveDirection = Vector3.zero;
	private float forwardmov = 1.0f;
	private float jumpSpeed = 2f;
	private float gravity = 40f;
	private float sqrtowaypoint;
	private CharacterController controller;
	private GameObject lastcollided;
	private float horizontalmov;
	private float verticalmov;
	/// <summary>
	/// While set, the player stops following waypoints and drifts back until timecollision passes.
	/// </summary>
	public bool collided = false;
	/// <summary>
	/// Time after which movement resumes; a bite also sets it, pausing forward motion for half a
	/// second without setting collided.
	/// </summary>
	private float timecollision;
	private float waitcollision = 3f;
	public bool raceStarted = true;
	private TouchController movejoystick;
	private TouchStick walkStick;
	private EnergyBar energybar;
	private GameState gamestate;
	public AudioClip obsCollision;
	public AudioClip[] pain;
	public AudioClip[] bite;
	public AudioClip fail;
	public AudioClip levelCompleted;
	public AudioClip gas;
	public AudioClip oncorner;
	/// <summary>
	/// Depth of the last RenderingController trigger the player entered.
	/// </summary>
	public int currentdepth = 0;
	private float waitbite = .5f;
	public int renderdepth = 2;
	/// <summary>
	/// Nearest corner depth ahead of the player, or -1 when none is known.
	/// </summary>
	public int lastcorner = -1;
	void Start () {
		gamestate = GameState.Instance;
		// Throws if currentLevel is outside 1 to 8.
		speed = speedmobile[gamestate.currentLevel - 1];
		GetWaypoints();
		controller = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController>();
		movejoystick = GameObject.FindGameObjectWithTag("MoveJoystick").GetComponent<TouchController>();
		walkStick = movejoystick.GetStick (0); 
		energybar = GameObject.FindGameObjectWithTag("LifeBar").GetComponent<EnergyBar>();
		gamestate.SetGameState(state.Resumed);
	}
	
	// Update is called once per frame
	void Update () {
		if(raceStarted && gamestate.gameState == state.Resumed ){
			MoveTowardWaypoints();
			}	
		// Once the player reaches the corner's depth, clear the marker so RenderingController can
		// pick the next corner ahead.
		if(currentdepth >= lastcorner){
			lastcorner = -1;
		}
		}
	void GetWaypoints(){
		Transform[] transforms = waypointController.GetComponentsInChildren<Transform>();
		waypoints = new List<Transform>();
		foreach(Transform t in transforms){
			// GetComponentsInChildren also returns the controller's own transform, which must not
			// become a waypoint; descendants at every level are kept in hierarchy order.
			if(t != waypointController.transform ){
				waypoints.Add(t);
			}
		}
	}	


	void MoveTowardWaypoints(){
		if(!collided ){
					GetComponent<Animation>().CrossFade("swimmingFast");
					// After a bite sets timecollision without setting collided, this check skips
					// all movement until that time passes.
					if(Time.time > timecollision ){
					float wayx = waypoints[currentWaypoint].position.x;
					// Without controlY the target keeps the player's own height, so steering is
					// only horizontal and height is left to input.
					float wayy = waypoints[currentWaypoint].GetComponent<Waypoints>().controlY ? waypoints[currentWaypoint].position.y : transform.position.y;
					float wayz = waypoints[currentWaypoint].position.z;
					Vector3 targetDir = transform.InverseTransformPoint(new Vector3(wayx, wayy, wayz));	
					currentWaypointPosition = new Vector3(wayx, wayy, wayz);
				 	Quaternion rotation = Quaternion.LookRotation(currentWaypointPosition - transform.position);
				 	// Turns at most turnspeed degrees per frame, so the turning rate depends on
				 	// frame rate.
				 	transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, turnspeed);
				 	horizontalmov = walkStick.Pressed() ? walkStick.GetNormalizedVec().x : Input.GetAxis("Horizontal");
				 	verticalmov = walkStick.Pressed() ? walkStick.GetNormalizedVec().y : Input.GetAxis("Vertical");
					sqrtowaypoint = targetDir.sqrMagnitude;
					// A local-space squared distance below 1 means the player is within one unit
					// of the waypoint.
					if( sqrtowaypoint < 1f){
						currentWaypoint++;
						// Speed rises once, by 0.5, on reaching the middle index; with 10
						// waypoints that is index 5.
						if(currentWaypoint == waypoints.Count / 2 && !accelerated){
						speed = speed + 0.5f;
						accelerated = true;
						}
						// Wrap to the first waypoint so the route loops.
						if( currentWaypoint >= waypoints.Count){
							currentWaypoint = 0;
						}	
					}
					// Forward motion is constant; input only adds sideways motion, and both are
					// scaled by speed.
					moveDirection = new Vector3(horizontalmov,0, forwardmov);
					moveDirection *= speed;
					moveDirection = transform.TransformDirection(moveDirection);
					// Vertical input sets a fixed rise or sink of jumpSpeed after conversion to
					// world space, so it is not scaled by speed.
					if(verticalmov > 0)
						moveDirection.y = jumpSpeed;
					else if(verticalmov < 0)
						moveDirection.y = -jumpSpeed;
					controller.Move(moveDirection * Time.deltaTime);
					
					moveDirection.y -= gravity * Time.deltaTime;
					}}
				else{
					// Knock-back: sink and drift backward in local space at a fixed rate while
					// playing the idle animation.
					moveDirection = new Vector3(0, -1, -.5f);
					moveDirection = transform.TransformDirection(moveDirection);
					controller.Move(moveDirection * Time.deltaTime);
					GetComponent<Animation>().CrossFade("idle");
					if(Time.time > timecollision ){
						collided = false;
					}

				}
	}
			
	void OnControllerColliderHit(ControllerColliderHit hit) {
		// Repeat contacts with the most recently hit obstacle are ignored; hitting a different
		// obstacle replaces that guard.
		if( hit.collider.CompareTag("Obstacle") && hit.gameObject != lastcollided ) {
			collided = true;
			lastcollided = hit.gameObject; 
			timecollision = Time.time + waitcollision;
			// The final obstacle ends the level instead of costing energy; the EndLevelPanel
			// window pauses the game and scores stars.
			if(hit.collider.GetComponent<Obstacle>().esultimo){
				AudioSource.PlayClipAtPoint(levelCompleted, transform.position);
				GameObject.FindGameObjectWithTag("EndLevelPanel").GetComponent<Window>().ShowWindow();
					Debug.Log(">>>>>>>Tiempo necesario: "+ Time.time);
			}else{
				ReduceLife(1);
			}
		}
	}
	
	/// <summary>
	/// Each hit removes 25 energy; typereduction 1 is an obstacle, 2 a bite and 3 the toxic timer,
	/// each with its own sounds and effect prefab.
	/// </summary>
	public void ReduceLife(int typereduction){
		energybar.valueCurrent -= 25;

		GameObject gob = null;
		if(typereduction == 1){
			AudioSource.PlayClipAtPoint(obsCollision, transform.position);
			gob = Instantiate(Resources.Load("Prefabs/CFX_Hit_C White"), transform.position , transform.rotation) as GameObject;
		}else if(typereduction == 2 ){
			// Random.Range with ints excludes the upper bound, so bite needs at least 5 clips and
			// pain at least 3.
			AudioSource.PlayClipAtPoint(bite[Random.Range(0,5)], transform.position);
			AudioSource.PlayClipAtPoint(pain[Random.Range(0,3)], transform.position);
			gob = Instantiate(Resources.Load("Prefabs/CFX_SmallExplosion"), transform.position , transform.rotation) as GameObject;
			// Halts waypoint movement for waitbite seconds.
			timecollision = Time.time + waitbite;
		}else if(typereduction == 3 ){
			AudioSource.PlayClipAtPoint(pain[Random.Range(0,3)], transform.position);
			AudioSource.PlayClipAtPoint(gas, transform.position);
			gob = Instantiate(Resources.Load("Prefabs/CFX2_SkullEyes Yellow"), transform.position , transform.rotation) as GameObject;
		}
		// Parent the effect to the player so it follows.
		gob.transform.parent = transform;
		if(energybar.valueCurrent <= 0){
			AudioSource.PlayClipAtPoint(fail, transform.position);
			GameObject.FindGameObjectWithTag("ReloadPanel").GetComponent<Window>().ShowWindow();
		}
	}
	void OnTriggerEnter(Collider other){
		if( other.CompareTag("Enemy")){
				Debug.Log("este tambien lo detecta");
				EnemyMovement sc = other.GetComponent<EnemyMovement>();
				Transform tf = other.GetComponent<Transform>();
         	// Angle between the enemy's facing and the direction from the enemy to the player.
         	float angle = Vector3.Angle(tf.transform.forward, transform.position - tf.transform.position);
         	// A bite lands only when the player is more than 30 degrees off the enemy's forward
         	// axis and the enemy's canbite is set.
         	if (Mathf.Abs(angle) > 30.0f && sc.canbite){
         		Debug.Log("Mordida!!");
         		sc.waitedtime = Time.time + sc.timeafterbite;
				ReduceLife(2);
			}
		}		
		if(other.CompareTag("Corner")){
			AudioSource.PlayClipAtPoint(oncorner, transform.position);
		}
	}
}
