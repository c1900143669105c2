using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Enemy that drives through the children of waypointController. It adapts its speed to the
/// "Player" so the race stays close. It needs a CharacterController.
/// </summary>
public class EnemyMovement : MonoBehaviour {

	//Velocitat del enemic
	public float speed;

	//Velocitat Turbo del enemic
	public float turbospeed;

	//Velocitat Reset del enemic
	public float resetspeed;

	//Lliscons que pertanyen a les posicions del enemic.
	public GameObject waypointController;

	//Llista de posicions que ha de pendre el enemic.
	public List<Transform> waypoints;

	//En quina posicio esta
	public int currentWaypoint;

	//Posicio actual desitjada
	public Vector3 currentWaypointPosition;

	//Plus de turbo al principi
	public float turboplus = 1f;

	//Velocitat per passar de punt a punt
	public float turnspeed = 2.5f;
	
	// Distancia al objectiu
	private float sqrtowaypoint;
	
	//Diferencia entre distnacies
	private float betweendistance;

	//Referencia al character controller del enemic
	private CharacterController enemy;

	//Posicio del player
	private Transform playertransf;

	//Moviment del player.
	private PlayerMovement playermov;

	//Ultim objecte amb el que hem colisionat
	private GameObject lastcollided;

	//Determinem si el enemic pot "matar" a la nau.
	public bool canbite;

	//Determinem el temps d'espera a diferents situacions.
	public float waitedtime;

	//Determinem el moviment per defecte del enemic.
	private Vector3 moveDirection = Vector3.zero;

	/// <summary>
	/// Seconds the enemy stays stopped after hitting an obstacle. Update skips movement until
	/// Time.time passes waitedtime.
	/// </summary>
	public float timeaftercrash = 3f;
	public float timeafterbite= 7f;
	/// <summary>
	/// Static, so it is shared by every enemy in the scene.
	/// </summary>
	public static bool raceStarted = true;

	//Inicialitzem referencies i buscar la llista de waypoints.
	void Start ()
	{

		//Obtenim el character controller
		enemy = GetComponent<CharacterController>();
		
		//Guardem la referencia de la posicio del player.
		playertransf = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();

		//Guardem la referencia del moviment del player;
		playermov = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();


		// Contenen una llista dels scripts en els fills del waypoint assignat
		GetWaypoints();

		
	}

	//Mètode de actualitzaci
	void Update () {

		// Recomputed every frame, so any value set in the inspector is overwritten.
		turbospeed = playermov.speed + turboplus;

		//Si s'ha començat la carrera i el temps es correcte es mou
		if (raceStarted && Time.time > waitedtime){

			// Move the enemy
			MoveTowardWaypoints();

		}

	}

	//Obtenim la llista de waypoints (es troben dins lliscons amb scripts waypoint)
	void GetWaypoints(){

		//Obtenim el components del waypoint controler
		Transform[] waypointarray = waypointController.GetComponentsInChildren<Transform>();

		//Guardemles a la llista (no les lliscons, les posicions);
		waypoints = new List<Transform>();
		// GetComponentsInChildren also returns the controller itself, which is skipped. Nested
		// descendants are included in hierarchy order. An empty list makes MoveTowardWaypoints
		// throw.
		foreach(Transform child in waypointarray) 
			if (child != waypointController.transform) waypoints.Add(child);

	}

	
	//Mètode de moviment enemic
	void MoveTowardWaypoints()
	{
		//Guardem la posicio del waypoint actual
		float xobjective = waypoints[currentWaypoint].position.x;
		float yobjective = waypoints[currentWaypoint].position.y;

		// For waypoint 0 the previous height is taken as 0, so the slope test uses |y| of the
		// first waypoint.
		float yobjetiveless = 0;

		//Obtenim la ultim o del darrer waypoint
		if (currentWaypoint > 0){			
		
			yobjetiveless = waypoints[currentWaypoint - 1].position.y;
		}

		float zobjective = waypoints[currentWaypoint].position.z;
		
		// De la posicio de l'enemic respecte les coordenades del waypoint
		Vector3 local_waypoint = transform.InverseTransformPoint(new Vector3(xobjective,yobjective,zobjective));

		//Guardem l'ultimo waypoint
		currentWaypointPosition = new Vector3(xobjective,yobjective,zobjective);

		// Calculate the relative angle that needs to occur for the enemy
		Quaternion targetRotation = Quaternion.LookRotation(currentWaypointPosition - transform.position);
		// turnspeed is degrees per frame, so it depends on frame rate. For example, 2.5 at 60 fps
		// gives 150 degrees per second.
		transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, turnspeed);


		//We use sqmagnitude for faster distance measurement
		sqrtowaypoint = local_waypoint.sqrMagnitude;

		// If we get close enough, we'd like to aim at the next waypoint along the path
		if (sqrtowaypoint < 1)
		{
			// Within 1 unit of the waypoint (squared distance < 1, in local space), advance. After
			// the last waypoint, wrap to 0.
			currentWaypoint++;
			
			if (currentWaypoint >= waypoints.Count)
			{
				currentWaypoint = 0;
			}
		}

		// The same waypoint is measured from the player. A positive difference means the enemy is
		// closer to it than the player.
		Vector3 posWaypointrespectPlayer = playertransf.InverseTransformPoint(new Vector3(xobjective,yobjective,zobjective));

		//Diferencia entre distancies
		betweendistance = posWaypointrespectPlayer.sqrMagnitude - sqrtowaypoint;

		//Si la distancia del player es mes gran que la del enemic i el waypoint actual del player es mes gran que la del enemic
		//Posem a l'enemic el mateix moviment del player a no ser que la velocitat actual sigui mes petita, ho farem un pel mes lent.

		if (betweendistance > 0f && currentWaypoint >= playermov.currentWaypoint){

			//Permetem collisions
			Physics.IgnoreLayerCollision(10,11,false);

			//Reduim la velocitat per defecte
			speed = (playermov.speed >= speed)? speed:playermov.speed * 0.9f;

			//Indiquem que no es pot mosetjar
			canbite = false;
		}

		else{

			//Indiquem si es pot mosetjar o no.
			if (playermov.collided){
				// The enemy may bite only when it is not ahead and the player has not just
				// collided.
				canbite = false;
			}
			else{
				canbite = true;
			}

			//Si la distància en aquest punt es negativa i no més petita que -1, l'enemic va per davant.
			if (betweendistance < 0f && betweendistance >= -1f){

				//Si la diferencia entre els llocs es superior a dos, l'enemic es pasa una mica, el frenem una mica.

				if (Mathf.Abs(Mathf.Abs(yobjective) - Mathf.Abs(yobjetiveless)) > 2){

					//Frenem una mica.
					speed = playermov.speed - 0.5f;
				}

				else{
					// Roughly level with the player, so match the player's speed. It goes 0.5
					// slower where the height changes more than 2 units from the previous
					// waypoint.
					speed = playermov.speed;
				}

				//Permetem collisions
				Physics.IgnoreLayerCollision(10,11,false);
			}

			else{

				// Well behind the player: use turbo except on steep segments. IgnoreLayerCollision
				// is global, so it changes layers 10 and 11 for every object.
				if (Mathf.Abs(Mathf.Abs(yobjective) - Mathf.Abs(yobjetiveless)) > 2){
					
					//Frenem una mica.
					speed = playermov.speed - 0.5f;
				}

				else{
					//Accelerem a tope amb el turbo en el cas que l'enemic es quedi enrere.
					speed = turbospeed;
				}

				//Poder passar a sobre dels enemics
				Physics.IgnoreLayerCollision(10,11,true);
			}
		}

		// We always want the enemy (character controller) to move forward
		moveDirection = new Vector3(0,0,1);
		// Always forward along the enemy's own facing. No gravity is added, so height changes come
		// only from turning toward the waypoint.
		moveDirection *= speed;

		moveDirection = transform.TransformDirection(moveDirection);
		// The deltaTime factor makes speed a value per second.
		enemy.Move(moveDirection * Time.deltaTime);
	
	} 

	//Collisio amb el player
	void OnControllerColliderHit(ControllerColliderHit hit){
	
		//Collisió amb el wall
		if (hit.collider.CompareTag("Obstacle") && hit.gameObject != lastcollided){

			//Guardem l'ultim objece impactat
			lastcollided = hit.gameObject;

			// A repeat hit on the same obstacle does not extend the stop. Only a different
			// obstacle does.
			waitedtime = Time.time + timeaftercrash;

		}

		//Si ha colisionat amb un enemic.
		else if (hit.collider.CompareTag("Enemy")){

			// An enemy bump pauses movement for 0.5 s, renewed on each contact.
			waitedtime = Time.time + 0.5f;
		}
	}

}
