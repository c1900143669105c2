using UnityEngine;
using System;

/// <summary>
/// Menu button script. Level buttons must be named "levelNN" and nameLevel must end in two digits,
/// because both are read with int.Parse. The parsed number indexes prefsvalues, which has 9
/// entries, so levels must be 1 to 8.
/// </summary>
public class ActionButton : MonoBehaviour {

	//Atributs

	//Referencies a gamestate, comença el joc, decideix el nivell, etc
	private GameState gamestate;

	//Llista d'objectes on tindrem les estrelles
	private UISprite[] objects;

	//Nom del nivell a carregar, defineix l'escena i el nivell
	public string nameLevel;

	//Si es boto de nivell o no, ens definira els botons del nivell i la seva configuracio
	public bool isbuttonlevel;

	//Mètodes

	//Configurem els LEvel Buttons.
	void Start () {

		//Obtenim el gamestate
		gamestate = GameState.Instance;

		//Configurem els botons del menú de nivells (desactivem els que no estiguin desbloquejats i establim les estrelles entitides)
		if (isbuttonlevel){

			//Si el nom del boto es diferent que el primer nivell i el nivell esta bloquejat, desactivem el boto i amaguem el sprite
			if (this.gameObject.name != "level01" && int.Parse(this.gameObject.name.Substring(5,2)) > gamestate.prefsvalues[0]){

				//Canviem el estat del boto i establim la transparencia a un valor mes baix
				GetComponent<UIButton>().enabled = false;
				// Locked level: the number in the button name is above prefsvalues[0], the last
				// level reached. For example, with prefsvalues[0] = 3, "level05" gives 5 > 3 and
				// is dimmed. "level01" is never locked. Star sprites stay hidden unless the stored
				// star count reaches 1, 2 or 3. An unplayed level stores -1, so it shows none.
				GetComponent<UISprite>().alpha = 0.3f;
			}

			//Obtenim els sprites dels fills (estrelles)
			objects = gameObject.GetComponentsInChildren<UISprite>();

			//Per cada sprite fill del boto, assignem la seva configuracio
			for (int i=0;i<objects.Length;i++){
				
				//Si es una estrella..
				if (objects[i].CompareTag("Star")){

					//Si es estrella1 i el nivell es >= al numero d'estrelles mínim per estrella1, la fem visible.

					if (objects[i].name == "Star1" && gamestate.prefsvalues[int.Parse(nameLevel.Substring(nameLevel.Length - 2,2))] >= 1){

						//La fem visible
						objects[i].alpha = 1f;
					}

					//Si es estrella2 i el nivell es >= al numero d'estrelles mínim per estrella2, la fem visible.

					if (objects[i].name == "Star2" && gamestate.prefsvalues[int.Parse(nameLevel.Substring(nameLevel.Length - 2,2))] >= 2){
						
						//La fem visible
						objects[i].alpha = 1f;
					}

					//Si es estrella3 i el nivell es >= al numero d'estrelles mínim per estrella3, la fem visible.

					if (objects[i].name == "Star3" && gamestate.prefsvalues[int.Parse(nameLevel.Substring(nameLevel.Length - 2,2))] >= 3){
						
						//La fem visible
						objects[i].alpha = 1f;
					}

				}
			}
		}
	}

	//Actualitzem teclat
	void Update () {
		
		//Si s'ha apretat el botó d'exit
		if (Input.GetKeyDown(KeyCode.Escape)){
			
			//Main -> Quit aplicacio
			if (Application.loadedLevelName == "main"){
				
				// Escape acts as "back". From the main scene it quits the application.
				Application.Quit();
			}
			
			//Levels -> Main
			else if (Application.loadedLevelName == "levels"){
				
				// From the level menu it returns to the main scene.
				Application.LoadLevel("main");				
			}
			
			//Tutorials -> Levels
			else if (Application.loadedLevelName.Contains("tutorial")){
				
				// Any scene whose name contains "tutorial" goes back to the level menu. Other
				// scenes do nothing on Escape here.
				Application.LoadLevel("levels");
			}
		}
	}

	//Oberta la escena per nivell. Carreguem la escena per nivell i actualitzem els prefs (nivell i estat))
	public void LoadLevel() {

		//Espera
		Handheld.StartActivityIndicator();

		//Carreguem la escena
		Application.LoadLevel(nameLevel);
		
		//Actualitzem el valor de nivell en el sistema de prefs. 
		gamestate.SetCurrentLevel(int.Parse(nameLevel.Substring(nameLevel.Length - 2,2)));
		
		//Ara estem jugant la partida
		gamestate.SetGameState(state.Resumed);
	}

	//Oberta escena de nivells. Carreguem l'escena de nivells
	public void LoadLevelScene() {

		//Carreguem l'escena de nivells
		gamestate.LoadLevel("levels");
	}
	
	//Oberta main. Carreguem l'escena principal.
	public void LoadMain() {
		
		//Carreguem l'escena main
		gamestate.LoadLevel("main");
	}
	
	//Surt de la applicacio
	public void QuitApplication() {
		//Surt de la applicacio
		Application.Quit();
	}
}
