using UnityEngine;

public class LeadBoltAds : MonoBehaviour {

	private AndroidJavaClass jc;
	private AndroidJavaObject jo;
	private AndroidJavaObject adbanner;
	private AndroidJavaObject adbubbles;

	//Guardem el  bannerLeadBolt i el recarreguem cada vegada
	void Start(){
		
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		// The banner loads only in the menu and tutorial scenes.
		if (Application.loadedLevelName == "main" || Application.loadedLevelName == "levels" || Application.loadedLevelName == "tutorial01" || Application.loadedLevelName == "tutorial02" || Application.loadedLevelName == "tutorial03"){

			adbanner = new AndroidJavaObject("com.unity.wrapper.LeadBoltUnity",jo);
			adbanner.Call ("loadAd", "YOUR_BANNER_SECTION_ID");
		}

		if (Application.loadedLevelName == "main"){

				if (PlayerPrefs.HasKey("CounterAdMain")){

					PlayerPrefs.SetInt("CounterAdMain",PlayerPrefs.GetInt("CounterAdMain") + 1);
					
					// Counts visits to main. The first visit stores 1, and bubbles load on even
					// visits: the 2nd, 4th and so on.
					if (PlayerPrefs.GetInt("CounterAdMain") % 2 == 0){

						adbubbles = new AndroidJavaObject("com.unity.wrapper.LeadBoltUnity",jo);
						adbubbles.Call("loadAd", "YOUR_BUBBLES_SECTION_ID");
					}

				}
				
				else{

					PlayerPrefs.SetInt("CounterAdMain",1);
				}


		}
		
	}


	//Carreguem el banner de pausa.
	public void ShowPauseAd(){

		//Si s'ha pausat mostrem el banner de pausa
		using (AndroidJavaObject adpause = new AndroidJavaObject("com.unity.wrapper.LeadBoltUnity",jo)){
		
			// using disposes the Java reference after the call.
			adpause.Call ("loadAd", "YOUR_PAUSE_SECTION_ID");

		}

	}
	
	//Alliberem el banner quan el destruim.
	void OnDestroy(){
		
		// Null checks cover scenes where Start created no ad.
		if(adbanner != null){
			
			//cridem a destroyAd;
			adbanner.Call("destroyAd");
		}
		
		if(adbubbles!=null){

			//cridem a destroyAd			
			adbubbles.Call("destroyAd");
		}
		
	}

	//Update is called once per frame
	void Update () {
	
	}
}
