using UnityEngine;

//Classe per controlar esdeveniments
public class GameState {


	// Event OnLevelChangeHandler
	public event OnLevelChangeHandler OnLevelChange;
	
	// Event OnPrefValueChangeHandler
	public event OnPrefValueChangeHandler OnPrefsValueChange;

	// Event OnStateChangeHandler
	public event OnStateChangeHandler OnStateChange;

	//Propietats

	//Nivell on estem actualment
	public int currentLevel {
		// Set only through SetCurrentLevel, which also raises OnLevelChange.
		get; private set;
	}

	//Estat del joc (pausat/reprès)
	public state gameState {
		get; private set;
	}

	//Escala de temps a restaurar en reprendre el joc
	private float resetTimeScale;

	//Instancia unica
	private static GameState _instance = null;

	//Guarda els valors de nivells i estrelles
	public int[] prefsvalues = new int[9];

	//Protected Constructor (SingleTone)
	protected GameState () {
	}
	
	// Singleton property
	public static GameState Instance {
		// Plain C# singleton, not a MonoBehaviour, so it survives scene loads. prefsvalues[0] is
		// the last level reached; 1 to 8 are star counts.
		get {
			if(_instance == null) {
				_instance = new GameState();
				
				// Important to cache here as this method will be called during initialization
				// before main() is fired
				_instance.LoadPrefValues();
			}
			
			return _instance;
		}
	}
		
	//Establim el nivell actual
	public void SetCurrentLevel(int currentLevel){

		//Establim el nivell actual
		this.currentLevel = currentLevel;

		//Guardem el nivell previ.
		if (currentLevel > prefsvalues[0]){
			// The saved level only ever rises. Starting level N records N.
			SavePrefValue(0,currentLevel);
		}

		//Si hi ha algú, que l'avisi que hi ha hagut canvis.
		if (OnLevelChange != null){
			OnLevelChange();
		}
		
	}

	//Establim el estat del joc i avisem si hi ha algú escoltant
	public void SetGameState(state gameState){
		this.gameState = gameState;
		if (OnStateChange != null){
			OnStateChange();
		}
	}

	//Pausem joc
	public void PauseGame(){
		
		resetTimeScale = Time.timeScale;
		Time.timeScale = 0;
		// Unlike SetGameState, this sets gameState directly, so OnStateChange is not raised.
		gameState = state.Paused;
	}

	//Reprenem joc
	public void ResumeGame(){
		// Without an earlier PauseGame, resetTimeScale is still 0 and time stays stopped.
		Time.timeScale = resetTimeScale;
		gameState = state.Resumed;
	}

	//Carrega el nivell
	public void LoadLevel(string level){
		Application.LoadLevel(level);
	}

	//Actualitza l'estrella del nivell en concret (nomes modifiquem les estrelles del nivell en questio)
	public void UpdateStarsLevel(int level,int stars){
		// Writes PlayerPrefs only. prefsvalues is left as it was, unlike SavePrefValue.
		PlayerPrefs.SetInt("starsForLevel" + level,stars);
	}

	//Guarda el valor de la pref per index que l'hi passem. guarda tant si es el nivell com estrelles
	public void SavePrefValue(int index,int value){
		
		//Si es l'index 0 (ultim nivell)
		if (index == 0){
			
			//Actualitzem l'index actual i guardem
			prefsvalues[index] = value;
			PlayerPrefs.SetInt("lastlevelCompleted",value);

		}
		
		//Si son els index de nivell.
		else{
			
			//Actualitzem el valor que ens arriba i guardem
			prefsvalues[index] = value;
			// index must be 0 to 8. This key is the one LoadPrefValues reads.
			PlayerPrefs.SetInt("starsForLevel"+index,value);
		}
	}


	//Carrega els preferits d'estrelles-nivells de la ultima vegada que es va jugar
	void LoadPrefValues(){

		//Lastlevel Complete
		if (PlayerPrefs.HasKey("lastlevelCompleted")){

			//Retornem el valor
			prefsvalues[0] = PlayerPrefs.GetInt("lastlevelCompleted");
		}

		//Stars
		for (int i=1; i <= 8; i ++) {

			//Si ha completat el nivell
			if (PlayerPrefs.HasKey("starsForLevel" + i)){
				prefsvalues[i]= PlayerPrefs.GetInt("starsForLevel" + i);
			}

			//Si no hi ha cap valor guardat, el marquem com a no jugat.
			else{
				// -1 marks a level as unplayed, so no stars are shown.
				prefsvalues[i] = -1;
			}
		}
	}
	
}
