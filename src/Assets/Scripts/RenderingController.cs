/*
 * Shows or hides this object's renderer each frame from its depth relative to the player's current
 * depth. When the player enters its trigger, it records its own depth as the player's.
 */
using UnityEngine;

public class RenderingController : MonoBehaviour {
	public int depth;
	private PlayerMovement playermov;
	private Transform playertransf;
	// Use this for initialization
	void Start () {
		playermov = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
		playertransf = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update () {
		// The visible window runs from one depth behind the player to renderdepth ahead; with
		// currentdepth 4 and renderdepth 2 that is depths 3 to 6.
		if(depth >= playermov.currentdepth - 1 && depth <= playermov.currentdepth + playermov.renderdepth ){
			if( transform.CompareTag("Corner") ){
				if( depth > playermov.currentdepth ){	
					// Keep the nearest corner ahead as lastcorner.
					if(playermov.lastcorner == -1 || depth < playermov.lastcorner ){
						playermov.lastcorner = depth;
					}					
				}
			}
			// With a corner ahead, only depths up to the corner show, plus the one past it once
			// the player is just before it.
			if(playermov.lastcorner == -1 || ( playermov.lastcorner != -1 && depth <= playermov.lastcorner || (playermov.currentdepth == playermov.lastcorner - 1 && depth == playermov.lastcorner + 1))){
				renderer.enabled = true;
				if(!transform.CompareTag("Obstacle")){
					// Spawns bubbles on every frame the object is visible; each is destroyed after
					// one second.
					GameObject gob = (GameObject) Instantiate(Resources.Load("Prefabs/PFB_Bubbles") , transform.position , transform.rotation);
    	       	Destroy(gob , 1.0f);
				}
			}else{
				renderer.enabled = false;
			}
		}else{
			renderer.enabled = false;
		}
		
	}
	void  OnTriggerEnter ( Collider other  ){
		if(other.CompareTag("Player")){
			playermov.currentdepth = depth;
		}
	} 
	
}
