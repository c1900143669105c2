//L'amfitrio: construeix en codi les escenes que Unity carregaria dels seus fitxers d'escena
using System.Collections.Generic;
using UnityEngine;

public static class Scenes {

	//Objectes de l'escena pel nom, com els referencien els botons de NGUI
	static Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

	/// <summary>
	/// Throws KeyNotFoundException for a name not made since the last Load, because Load empties
	/// the map.
	/// </summary>
	public static GameObject Find (string name) {
		return named[name];
	}

	/// <summary>
	/// Levels 1 to 3 give tutorial01 to tutorial03 and level 4 gives level04. Only one digit fits
	/// after the fixed zero, so 10 would give level010.
	/// </summary>
	public static string LevelScene (int level) {
		return (level <= 3 ? "tutorial0" : "level0") + level;
	}

	//Per a Engine.sceneLoader
	public static void Load (string scene) {
		// Engine has already destroyed the old objects; clearing the names keeps Find from
		// returning them.
		named.Clear();
		if (scene == "main") {
			Make("Play").AddComponent<ActionButton>();
			Make("Quit").AddComponent<ActionButton>();
		}
		else if (scene == "levels") {
			Levels();
		}
		else if (scene == "finish") {
			Make("Main").AddComponent<ActionButton>();
			// The finish scene returns here, so it is the only scene without the LeadBoltAds
			// object.
			return;
		}
		else {
			// Any other name is a level scene, and its last two characters are the number:
			// "tutorial02" gives 2, "level05" gives 5. A name that does not end in digits makes
			// int.Parse throw.
			Level(int.Parse(scene.Substring(scene.Length - 2)));
		}
		Make("LeadBoltAds", "LeadBoltAds").AddComponent<LeadBoltAds>();
	}

	/// <summary>
	/// A repeated name overwrites the map entry, so Find returns the object made last. In the
	/// levels scene, for example, Star1 is made for all eight buttons and Find gets the one under
	/// level08.
	/// </summary>
	static GameObject Make (string name, string tag = "Untagged", GameObject parent = null) {
		GameObject o = new GameObject(name);
		o.tag = tag;
		if (parent != null) o.transform.parent = parent.transform;
		named[name] = o;
		return o;
	}

	static void Stars (GameObject parent) {
		for (int s = 1; s <= 3; s++) {
			// Stars start hidden; alpha 0 means not earned.
			Make("Star" + s, "Star", parent).AddComponent<UISprite>().alpha = 0f;
		}
	}

	static void Levels () {
		for (int level = 1; level <= 8; level++) {
			// Buttons are named level01 to level08 even where nameLevel is a tutorial scene.
			GameObject button = Make("level0" + level);
			button.AddComponent<UIButton>();
			button.AddComponent<UISprite>();
			ActionButton action = button.AddComponent<ActionButton>();
			action.isbuttonlevel = true;
			action.nameLevel = LevelScene(level);
			Stars(button);
		}
		Make("Back").AddComponent<ActionButton>();
	}

	static AudioClip[] Clips (string name, int count) {
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++) {
			// A single clip keeps the bare name, and several are numbered from 1: Clips("pain", 3)
			// gives pain1, pain2, pain3.
			clips[i] = new AudioClip { name = count == 1 ? name : name + (i + 1) };
		}
		return clips;
	}

	/// <summary>
	/// The box is centred on the object's position; the physics stub neither rotates nor offsets
	/// it.
	/// </summary>
	static Collider Box (GameObject o, float x, float y, float z, bool trigger) {
		Collider box = o.AddComponent<Collider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	//Recorregut en llaç de sis waypoints amb un gir a la tercera peça; enemic als nivells parells, aigua toxica des del 3
	static void Level (int level) {
		GameObject route = Make("Waypoints");
		Waypoints first = null, previous = null;
		for (int k = 1; k <= 6; k++) {
			GameObject point = Make("Waypoint" + k, "Untagged", route);
			// Waypoints sit at z 10, 20 up to 60. From the fourth on, x moves from 0 to 4,
			// matching the shift of the pieces after the corner.
			point.transform.position = new Vector3(k > 3 ? 4f : 0f, 0f, 10f * k);
			Waypoints waypoint = point.AddComponent<Waypoints>();
			waypoint.isStart = k == 1;
			if (previous != null) previous.next = waypoint; else first = waypoint;
			previous = waypoint;
		}
		// Closes the loop: waypoint 6 leads back to waypoint 1, the only one with isStart set.
		previous.next = first;

		GameObject player = Make("Player", "Player");
		player.layer = 10;
		player.AddComponent<CharacterController>().size = new Vector3(0.6f, 0.6f, 0.6f);
		player.AddComponent<Animation>();
		PlayerMovement swimmer = player.AddComponent<PlayerMovement>();
		swimmer.waypointController = route;
		swimmer.obsCollision = Clips("hit", 1)[0];
		swimmer.pain = Clips("pain", 3);
		swimmer.bite = Clips("bite", 5);
		swimmer.fail = Clips("fail", 1)[0];
		swimmer.levelCompleted = Clips("levelCompleted", 1)[0];
		swimmer.gas = Clips("gas", 1)[0];
		swimmer.oncorner = Clips("corner", 1)[0];

		//Peces de 10 de llarg amb la seva profunditat; la 3 es la cantonada
		for (int depth = 0; depth <= 6; depth++) {
			GameObject piece = Make("Piece" + depth, depth == 3 ? "Corner" : "Untagged");
			// Piece d is centred at z 10d+5, so with a box depth of 10, piece 0 covers z 0 to 10.
			// Pieces 4 to 6 move to x 4 like the waypoints, and their 14-wide trigger boxes still
			// cover the route.
			piece.transform.position = new Vector3(depth > 3 ? 4f : 0f, 0f, 10f * depth + 5f);
			Box(piece, 14f, 14f, 10f, true);
			piece.AddComponent<Renderer>();
			piece.AddComponent<RenderingController>().depth = depth;
		}

		//Obstacles a un costat del cami, els parells giren; l'ultim, una paret al final del cami
		float[] rocksX = { -2.5f, 2.5f, -1f, 6.5f, 4f };
		for (int k = 1; k <= 5; k++) {
			GameObject rock = Make("Obstacle" + k, "Obstacle");
			// Rocks 1 to 4 stand at z 15, 25, 35 and 45. Rock 5 is a 6-wide, 10-high, 1-deep wall
			// at x 4, z 58, just before waypoint 6 at z 60.
			rock.transform.position = new Vector3(rocksX[k - 1], 0f, k == 5 ? 58f : 10f * k + 5f);
			Box(rock, k == 5 ? 6f : 2f, k == 5 ? 10f : 2f, k == 5 ? 1f : 2f, false);
			rock.AddComponent<Renderer>();
			rock.AddComponent<RenderingController>().depth = k;
			Obstacle obstacle = rock.AddComponent<Obstacle>();
			// Only rocks 2 and 4 rotate.
			obstacle.rotate = k % 2 == 0;
			obstacle.esultimo = k == 5;
		}

		GameObject camera = Make("MainCamera", "MainCamera");
		camera.AddComponent<CameraControllercs>().zoomRate = 40f;
		camera.AddComponent<AudioSource>();
		camera.AddComponent<Underwater>().istoxic = level >= 3;

		Make("MoveJoystick", "MoveJoystick").AddComponent<TouchController>();
		EnergyBar life = Make("LifeBar", "LifeBar").AddComponent<EnergyBar>();
		life.valueMax = life.valueCurrent = 100;
		foreach (string name in new[] { "PausePanel", "EndLevelPanel", "ReloadPanel" }) {
			// PausePanel stays untagged, so a tag search finds only the end and reload panels.
			GameObject panel = Make(name, name == "PausePanel" ? "Untagged" : name);
			panel.AddComponent<UIPanel>();
			panel.AddComponent<Window>();
		}
		// These three stars are the only ones in a level scene, so Find("Star1") on the next line
		// gets the panel's first star.
		Stars(Find("EndLevelPanel"));
		//La primera estrella sempre es guanya; es veu amb el panell
		Find("Star1").GetComponent<UISprite>().alpha = 1f;
		foreach (string name in new[] { "PauseButton", "MenuButton" }) {
			GameObject button = Make(name, "GUIButton");
			button.AddComponent<UIButton>();
			button.AddComponent<GUIButton>();
		}
		//La tecla enrere
		Find("MenuButton").AddComponent<ActionButton>();
		Make("Warning").AddComponent<ShowWarning>();

		// Only even levels get an enemy, so level01 has none. The enemy starts at z -4, behind the
		// first waypoint, and follows the same route.
		if (level % 2 == 0) {
			GameObject enemy = Make("Enemy", "Enemy");
			enemy.layer = 11;
			enemy.transform.position = new Vector3(0f, 0f, -4f);
			enemy.AddComponent<CharacterController>().size = new Vector3(0.6f, 0.6f, 0.6f);
			Box(enemy, 2f, 1f, 2f, true);
			enemy.AddComponent<EnemyMovement>().waypointController = route;
		}
		// From level 3 on, the toxic bar and an oxygen tank at z 25 are added, on the straight
		// before the corner. This matches istoxic on the camera.
		if (level >= 3) {
			GameObject bar = Make("ToxicBar", "ToxicBar");
			bar.AddComponent<EnergyBar>();
			bar.AddComponent<ToxicBar>().time = 10;
			GameObject tank = Make("OxygenTank");
			tank.transform.position = new Vector3(0f, 0f, 25f);
			Box(tank, 1f, 1f, 1f, true);
			OxygenTank oxygen = tank.AddComponent<OxygenTank>();
			oxygen.moveY = true;
			oxygen.gettank = Clips("oxygen", 1)[0];
		}
	}
}
