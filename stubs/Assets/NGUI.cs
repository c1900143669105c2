//Substitut de NGUI (UIButton, UISprite, UIPanel): nomes el que criden els scripts
using UnityEngine;

public class UIButton : MonoBehaviour {
}

public class UISprite : MonoBehaviour {

	public float alpha = 1f;
}

public class UIPanel : MonoBehaviour {

	public float alpha = 1f;
}
