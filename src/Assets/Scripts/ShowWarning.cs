using UnityEngine;
public class ShowWarning : MonoBehaviour {



	// Use this for initialization
	void Start () {
		// The warning stays enabled only in a toxic level.
		if(!GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Underwater>().istoxic){
			Debug.Log("toxic");
			enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
