//Substitut de Control Freak (TouchController, TouchStick): l'amfitrio prem i deixa anar el stick amb una direccio
using UnityEngine;

public class TouchController : MonoBehaviour {

	TouchStick[] sticks = { new TouchStick() };

	public TouchStick GetStick (int id) {
		return sticks[id];
	}
}

public class TouchStick {

	bool pressed;
	Vector2 direction;

	public bool Pressed () {
		return pressed;
	}

	public Vector2 GetNormalizedVec () {
		return direction;
	}

	//L'amfitrio: prem amb una direccio normalitzada
	public void Press (Vector2 direction) {
		pressed = true;
		this.direction = direction;
	}

	public void Release () {
		pressed = false;
		direction = new Vector2(0f, 0f);
	}
}
