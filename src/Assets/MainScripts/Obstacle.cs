using UnityEngine;

public class Obstacle : MonoBehaviour {

	//Obstacle de rotació (true es fa servir)
	public bool rotate;
	
	//Speed de rotació
	public float[] speedarray = {-1.5f,-1.0f,0f,1.0f,1.5f};
	
	//Velocidad escollida
	private float speed;
	
	//Orientació, positiu en sentit de les agulles del rellotge i negatiu en l'altre sentit.
	private int orientation;

	//El nostre gameState
	private GameState gamestate;

	//Es el ultim?
	public bool esultimo = false;

	//Random movement
	private int random;

	void Start () {

		//Obtenim gamestate
		gamestate = GameState.Instance;
	
		//Si es de rotació.
		if (rotate){
		
			// Random.Range with ints excludes the maximum, so any of the five speeds can be
			// picked, including 0.
			speed = speedarray[Random.Range(0,speedarray.Length)];		
		}

	}
	
	// Update is called once per frame
	void Update () {
		
		//Si esta activat el boolea de rotació, aplicarem la rotació sobre l'objecte.
		if (rotate && gamestate.gameState == state.Resumed){
				
				// Degrees per frame. It is not scaled by time, so the gameState check is what
				// stops it while paused.
				this.transform.Rotate(0f,0f,speed,Space.Self);
		}
	}

}
