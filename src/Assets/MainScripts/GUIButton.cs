using UnityEngine;

/// <summary>
/// Turns the NGUI UIButton on this object on or off. It fails if none is attached.
/// </summary>
public class GUIButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//Activem el boto quan comenci a mostrar el missatge
	public void EnableGUIButton(bool enable) {

		//Obtenim la referencia del GUI Button de NGUI
		UIButton btn = GetComponent<UIButton>();

		//Activem si es true i desactivem si es false.
		btn.enabled = enable;
	}

}
