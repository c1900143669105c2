//Substitut de EnergyBar (Energy Bar Toolkit): nomes el valor i el maxim
using UnityEngine;

public class EnergyBar : MonoBehaviour {

	public int valueCurrent;
	public int valueMax;
}
