using UnityEngine;

public class Underwater : MonoBehaviour {
	public bool istoxic;
	Material noSkybox;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {	
		// Fog is reassigned every frame, so these values replace any fog set elsewhere.
		RenderSettings.fog = true;
		if(!istoxic){
			RenderSettings.fogColor = new Color(0.086f,0.141f, 0.188f,0.02f);
			RenderSettings.fogDensity = 0.15f;
		}else{
			RenderSettings.fogColor = new Color(0.306f,0.361f, 0.035f,0.02f);
			RenderSettings.fogDensity = 0.15f;
		}
	}
}
