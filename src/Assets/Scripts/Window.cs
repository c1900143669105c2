/*
 * Controls a fading UI panel that pauses the game while shown; several panels share this component
 * and are told apart by GameObject name. Showing EndLevelPanel scores one to three stars from
 * remaining energy, saves the best score and advances the current level. The button handlers
 * reload, continue, cancel or quit by loading scenes through GameState and then resuming.
 */
using UnityEngine;

public class Window : MonoBehaviour {
	
	UIPanel p;
	EnergyBar energybar;
	GameObject[] objects;
	GameState gamestate;
	// Use this for initialization
	void Start () {
		gamestate = GameState.Instance; 
		energybar = GameObject.FindGameObjectWithTag("LifeBar").GetComponent<EnergyBar>();
		p = GetComponent<UIPanel>();
		// Start hidden; alpha alone hides the panel.
		p.alpha = 0f;
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void ShowWindow(){
		gamestate.PauseGame();
		p.alpha = 1f;
		EnableAllGUIButtons(false);
		GameObject.FindGameObjectWithTag("MoveJoystick").GetComponent<TouchController>().enabled = false; 			
		if(name == "EndLevelPanel"){
			int stars = CalculateStars();
			ShowStars(stars);
			// Save only when beating the stored score for this level; prefsvalues is indexed by
			// level number.
			if(gamestate.currentLevel <= 8 && gamestate.prefsvalues[gamestate.currentLevel] < stars ){
				gamestate.SavePrefValue(gamestate.currentLevel , stars);
			}
			// Advance past the level just finished, capped at 8, so Continue loads the next one.
			if(gamestate.currentLevel < 8){
				gamestate.SetCurrentLevel(gamestate.currentLevel + 1);
			}
		}
		if(name == "PausePanel"){
			GameObject.FindGameObjectWithTag("LeadBoltAds").GetComponent<LeadBoltAds>().ShowPauseAd();
		}
	}
	
	public void ShowStars(int stars){
		objects = GameObject.FindGameObjectsWithTag("Star");
		for(int i = 0; i < 3 ; i++ ){
			// Stars are matched by name because the tag search returns them in no set order; Star2
			// needs 2 stars and Star3 needs 3.
			if( objects[i].GetComponent<UISprite>().name == "Star2" && stars >= 2 ){
				objects[i].GetComponent<UISprite>().alpha = 1f; 
			}if( objects[i].GetComponent<UISprite>().name == "Star3" && stars >= 3 ){
				objects[i].GetComponent<UISprite>().alpha = 1f; 
			}
		}
	}
	
	int CalculateStars(){
		int stars = 1;
		
		// Energy of 90 or more gives 3 stars, 50 to 89 gives 2, and anything lower gives 1.
		if(energybar.valueCurrent >= 90){
			stars = 3;
		}else if (energybar.valueCurrent >= 50){
			stars = 2;
		}
	
		return stars;
	}
	
	public void EnableAllGUIButtons(bool enable){
		objects = GameObject.FindGameObjectsWithTag("GUIButton");
		// Only the first two GUIButton objects found are toggled.
		for(int i = 0; i < 2 ;i++){
			objects[i].GetComponent<GUIButton>().EnableGUIButton(enable);
		}
	
	}
	
	public void HideWindow(){
		p.alpha = 0f;
		gamestate.ResumeGame();
		EnableAllGUIButtons(true);
		GameObject.FindGameObjectWithTag("MoveJoystick").GetComponent<TouchController>().enabled = true;

	}
	
	public void ReloadLevel(){
		Handheld.StartActivityIndicator();
		gamestate.LoadLevel(Application.loadedLevelName);	
		gamestate.ResumeGame();
	}
	public void Continue(){
		Handheld.StartActivityIndicator();
		// currentLevel already points at the next level, set by ShowWindow; level08 loads only
		// while its saved value is -1, otherwise the finish scene loads.
		if(gamestate.currentLevel == 2)
			gamestate.LoadLevel("tutorial02");
		else if( gamestate.currentLevel == 3)
			gamestate.LoadLevel("tutorial03");
		else if( gamestate.currentLevel < 8 )
			gamestate.LoadLevel("level0"+gamestate.currentLevel);
		else if( gamestate.currentLevel == 8 && gamestate.prefsvalues[8] == -1)
			gamestate.LoadLevel("level08");
		else gamestate.LoadLevel("finish");
		gamestate.ResumeGame();
	} 
	public void CancelReload(){
		// With no energy left, cancelling the reload quits to the main scene instead of resuming.
		if(energybar.valueCurrent <= 0 ){
			QuitGame();
		}else{
			HideWindow();
		}
	}
	
	public void QuitGame(){
		Handheld.StartActivityIndicator();
		gamestate.LoadLevel("main");
		gamestate.ResumeGame();
	}
}
