using UnityEngine;

/// <summary>
/// Orbit camera around target. Start requires objects tagged "MoveJoystick" and "Player" with
/// TouchController and PlayerMovement; otherwise it throws.
/// </summary>
public class CameraControllercs : MonoBehaviour
{

		//Atributs
	
	//El target que vigilarà la camera.
	public GameObject target;

	//Alçaria del target.
	public float targetHeight = 0.1f;

	//Distancia del target.
	public float distance = 1.5f;

	//Distancia de l'objecte a protegir
	public float offsetFromWall = 0.1f;

	//El zoom maxim
	public float maxDistance = 1.5f;

	//El zoom minim
	public float minDistance = .15f;

	//La rapidesa del zoom
	public float zoomRate;

	//Rotacio a la esquerra i a la dreta
	public float xSpeed = 200.0f;

	//Rotacio a dalt i a baix
	public float ySpeed = 200.0f;

	//Limit minim de rotacio vertical
	public float yMinLimit = -80f;

	//Limit maxim de rotacio vertical
	public float yMaxLimit = 80f;

	//Velocitat de canvis de perspectiva
	public float rotationDampening = 10.0f;

	//Velocitat de canvis de zoom
	public float zoomDampening = 10.0f;

	//Que colisiona
	public LayerMask collisionLayers = -1;

	//Permetem desplaçar la camara al darrera de l'objecte
	public bool lockToRearOfTarget = true;

	//Permetem desplaçar la camara horitzontalment
	public bool allowMouseInputX;

	//Permetem desplaçar la camara verticalment
	public bool allowMouseInputY;

	//Coordenada x final deg
	private float xDeg;

	//Coordenada y final deg
	private float yDeg;

	//Camera distance per movimients
	private float currentDistance;

	//Camera distance desitjada per l'usuari
	private float desiredDistance;

	//Corrected Distance
	private float correctedDistance;

	//Rotem enrere de l'objecte.
	private bool rotateBehind;

	//Indicador per moviment cap endavant i enlaire.
	private bool mouseSideButton;

	//Cooldown buffer
	private float coolDown = 0.5f;
	
	//Cooldown buffer
	private float pbuffer;

	//Moviment horitzontal de la nau
	private float horizontalmov;

	//Moviment vertical de la nau
	private float verticalmov;

	//Controlador del stick de control del player.
	private TouchController movejoystick;

	//Stick de control del player.
	private TouchStick walkStick;

	//Player
	private PlayerMovement player;

	//Ultima posicio de la camera
	private Vector3 lastposition;

	//Referencia al gamestate
	private GameState gamestate;

		//Mètodes

	//Inicialitzem parametres
	void Start ()
	{

		//Guardem el valor del angle x i y
		var angles = transform.eulerAngles;
		// Euler y is yaw, which is kept in xDeg. Euler x is pitch, kept in yDeg. This matches
		// Quaternion.Euler(yDeg, xDeg, 0) below.
		xDeg = angles.y;
		yDeg = angles.x;

		//Guardem la distança del target.
		currentDistance = distance;
		// All three distances start equal, so the first LateUpdate does not ease in from zero.
		desiredDistance = distance;
		correctedDistance = distance;

		//Obtenim el gamestate
		gamestate = GameState.Instance;

		//Fem que la camera no es mogui si colisiona amb el player.
		if (rigidbody) {

			// Physics must not rotate the camera. Only LateUpdate sets its rotation.
			rigidbody.freezeRotation = true;
		}

		//Activem el rotateBehind si lockToRearOfTarget actiu
		if (lockToRearOfTarget) {

			// With the rear lock on, the camera starts by easing behind the target.
			rotateBehind = true;
		}

		//Obtenim el joystick del control de la nau FULL IMMERSION MODE!
		movejoystick = GameObject.FindGameObjectWithTag("MoveJoystick").GetComponent<TouchController>();

		//Obtenim la referencia del strick del joystick (0 es l'esquerra,licaric)
		walkStick = movejoystick.GetStick(0);

		//Obtenim la referencia de la nau per saber on es
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();

	}

	//Control de controls i botons
	void Update ()
	{
	
		//Mute del audio si el joc esta pausat
		if (gamestate.gameState == state.Paused){
			
			// Mute is reapplied every frame from gameState. It requires an AudioSource on this
			// object.
			GetComponent<AudioSource>().mute = true;
		}
		else{
			GetComponent<AudioSource>().mute = false;
		}

		//Si no trobem el player, el busquem.
		if (target == null) {
			
			//Busquem un objecte amb el tag player fins que el trobem.
			target = GameObject.FindGameObjectWithTag("Player");

			//Avisem per debuguing
			Debug.Log("Looking for Player");
		}

		//Comprovem el moviment de l'eix horitzontal
		horizontalmov = (walkStick.Pressed()) ? walkStick.GetNormalizedVec().x : Input.GetAxis ("Horizontal");
		// While the stick is pressed, it replaces the keyboard axes. horizontalmov triggers
		// rotating behind; verticalmov cancels the side-button toggle.
		verticalmov = (walkStick.Pressed()) ? walkStick.GetNormalizedVec().y : Input.GetAxis ("Vertical");
		
	}

	//Moviment de la camara
	void LateUpdate ()
	{

		//Si no es troba el player, sortim
		if (target == null)
			return;

		//Si el cooldown es positiu le restem el deltatime
		if (pbuffer > 0)
			pbuffer -= Time.deltaTime;

		//Si el cooldown es negatiu, el posem a 0.
		if (pbuffer < 0)
			pbuffer = 0;

		//Si el boto es premut i el cooldown es 0, canviem el toggle, fixant el cooldown a 0.5 sec
		if (Input.GetAxis("Toggle Move") != 0 && pbuffer == 0) {

			//Cooldown
			pbuffer = coolDown;

			//Canviem el toggle
			mouseSideButton = !mouseSideButton;
		}

		//Si mouSideButton activat i el moviment vertical es !=0, desactivem el mouse
		if (mouseSideButton && verticalmov != 0){

			// Any vertical input turns the toggle off. It must be pressed again, after the 0.5 s
			// cooldown.
			mouseSideButton = false;
		}

		// Only if the Input is not locked to another GUI Element
		if (GUIUtility.hotControl == 0)
		{
			
			// If either mouse buttons are down, let them govern camera position
			if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
			{

				//If mouse input is allowed on the X and Y independently ?
				if (allowMouseInputX){

					// Not scaled by deltaTime, so the turn speed depends on frame rate. For
					// example, Mouse X 1 × 200 × 0.02 = 4 degrees per frame.
					xDeg += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
				}
				else{

					// Without horizontal mouse control, a drag still eases the yaw behind the
					// target.
					RotateBehindTarget();
				}

				//Si permetem el moviment vertical
				if (allowMouseInputY){

					// Subtracting makes an upward mouse move tilt the camera down over the target.
					yDeg -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
				}

				//Sino no girem mai enrere.
				if (!lockToRearOfTarget){
					// With the rear lock on, rotateBehind stays set after a drag ends.
					rotateBehind = false;
				}
				
			}
			
			// Otherwise, ease behind the target if any of the directional keys are pressed or the mouseSideButton
			else if (Input.GetAxis("Vertical") != 0 || horizontalmov != 0 || rotateBehind || mouseSideButton)
			{
				// This reads the keyboard "Vertical" axis directly. The horizontal test uses
				// horizontalmov, which includes the stick.
				RotateBehindTarget();
			}
		}

		//Limitem el eix de la y
		yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);

		//Converteix el angle a rotacio
		Quaternion rotation = Quaternion.Euler(yDeg, xDeg, 0);

		// Calculate the desired distance
		desiredDistance -= Input.GetAxis ("Mouse ScrollWheel") * Time.deltaTime * zoomRate * Mathf.Abs (desiredDistance);
		// The zoom step scales with the current distance. For example, at 1.0 with scroll 0.1,
		// deltaTime 0.02 and zoomRate 40, the distance drops by 0.08. zoomRate has no default, and
		// 0 disables scroll zoom.
		desiredDistance = Mathf.Clamp (desiredDistance, minDistance, maxDistance);


		// correctedDistance always equals desiredDistance here. collisionLayers and offsetFromWall
		// are not used in this method.
		correctedDistance = desiredDistance;

		// Subtracting a negative y offset places the pivot targetHeight above the target's origin.
		Vector3 vTargetOffset = new Vector3 (0, -targetHeight, 0);

		//Posicio de la camera desitjada
		Vector3 position = target.transform.position - (rotation * Vector3.forward * desiredDistance + vTargetOffset);

		// Eases toward the wanted distance. With deltaTime 0.02 and zoomDampening 10, it covers
		// 20% of the gap per frame.
		currentDistance = Mathf.Lerp(currentDistance, correctedDistance, Time.deltaTime * zoomDampening);
		
		// Keep within limits
		currentDistance = Mathf.Clamp(currentDistance, minDistance, maxDistance);
		
		// Recalculate position based on the new currentDistance
		position = target.transform.position - (rotation * Vector3.forward * currentDistance + vTargetOffset);

		// Rotation and position come from the same quaternion, so the camera faces the raised
		// pivot.
		transform.rotation = rotation;

		transform.position = position;

	}

	//Funció de moviment de la camera rotant al voltant de l'objecte.
	void RotateBehindTarget()
	{
		//Guardem l'angle del player
		float targetRotationAngle = target.transform.eulerAngles.y;

		//Angle de la camara
		float currentRotationAngle = transform.eulerAngles.y;

		//Tranformem l'angle de la camera a la rotacio de l'objecte. 
		xDeg = Mathf.LerpAngle(currentRotationAngle, targetRotationAngle, rotationDampening * Time.deltaTime);
		
		// If we've lined up behind the player, then we no longer need to be rotated behind them
		if (targetRotationAngle == currentRotationAngle)
		{
			// Solo me sigue detras si el lockToRearOfTarget =true
			if (!lockToRearOfTarget){
				// The angles are compared exactly. rotateBehind is cleared only on an exact yaw
				// match, and only when lockToRearOfTarget is off.
				rotateBehind = false;
			}
		}
		else{

			// And conversely, if we're not yet behind the player, we haven't finished rotating
			rotateBehind =true;
		}
	}

	//Mantenim l'angle entre el mínim i màxim continguts
	private float ClampAngle(float angle, float min, float max)
	{
		// Only one 360-degree wrap is applied before clamping. For example, 370 becomes 10, then
		// it is clamped to yMinLimit..yMaxLimit.
		if (angle < -360)
			angle += 360;

		if (angle > 360)
			angle -= 360;

		return Mathf.Clamp (angle, min, max);
	}

//Event de collision
	void OnTriggerEnter(Collider other)
	{
		
		Debug.Log("ACABA DE ENTRAR");


	}
}
