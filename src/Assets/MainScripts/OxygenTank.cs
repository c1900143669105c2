using UnityEngine;

/// <summary>
/// Needs an object tagged "ToxicBar". The tank stays for 1 s after pickup, so another trigger entry
/// in that time counts again.
/// </summary>
public class OxygenTank : MonoBehaviour {

	/// <summary>
	/// Each enabled axis moves ±0.5 around its start position, in phase, with a period of 2π/1.5 ≈
	/// 4.19 s.
	/// </summary>
	public bool moveX;
	public bool moveY;
	public bool moveZ;

	//Moviment
	private float x0;
	private float y0;
	private float z0;

	//ToxicBar
	private ToxicBar toxicbar;

	//So del get
	public AudioClip gettank;

	//Inicialitzem referencies i posicio original
	void Start () {

		//Toxic bar
		toxicbar = GameObject.FindGameObjectWithTag("ToxicBar").GetComponent<ToxicBar>();

		//Establim la posicio Original
		x0 = this.transform.position.x;
		y0 = this.transform.position.y;
		z0 = this.transform.position.z;

	}

	//Update
	void Update () {

		//Establim la nova posicio
		this.transform.position = new Vector3(moveX ? x0 + 0.5f * Mathf.Sin(1.5f * Time.time): x0,
		                                      moveY ? y0 + 0.5f * Mathf.Sin(1.5f * Time.time): y0,
		                                      moveZ ? z0 + 0.5f * Mathf.Sin(1.5f * Time.time): z0);
	}

	//Collisio oxygen
	void OnTriggerEnter(Collider other){

		//Si collisiona amb el player
		if (other.CompareTag("Player")){

			//Reduim la toxina.
			toxicbar.ReduceToxic();

			//Soroll
			AudioSource.PlayClipAtPoint(gettank,transform.position);

			//Destruim el tanc
			Destroy(gameObject,1f);

		}

	}

}
