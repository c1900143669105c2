/*
 * Fills a toxic bar by one each second. When it reaches time, it costs the player energy through
 * ReduceLife(3) and restarts from zero. ReduceToxic removes half of time.
 */
using UnityEngine;

public class ToxicBar : MonoBehaviour {
	public int time;
		PlayerMovement playermov;
		EnergyBar toxicbar;
		float nextactiontime = 1f;
	// Use this for initialization
	void Start () {
		playermov = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
		toxicbar = GetComponent<EnergyBar>();
		toxicbar.valueMax = time;
	}
	
	// Update is called once per frame
	void Update () {
		if(toxicbar.valueCurrent == toxicbar.valueMax){
			playermov.ReduceLife(3);
			toxicbar.valueCurrent = 0;
			nextactiontime = Time.time + 1f;
		}else {
			if(Time.time > nextactiontime){
				toxicbar.valueCurrent++;
				nextactiontime = Time.time + 1f;
			}
		}
	}
	public void ReduceToxic(){
		// time / 2 is integer division, so with time 15 it removes 7, and anything at or below 7
		// drops to 0.
		if(toxicbar.valueCurrent > time / 2){
			toxicbar.valueCurrent = toxicbar.valueCurrent - time / 2;
		}else{
			toxicbar.valueCurrent = 0;
		}
	}
}
