//L'amfitrio: fa la part de Unity (escenes, fotogrames i l'entrada d'un jugador) en un recorregut fix pel joc
using System;
using System.Linq;
using UnityEngine;

// Run hands each pending level name to this loader after destroying the old objects, so the loader
// must be set before the first step that loads a scene.
Engine.sceneLoader = Scenes.Load;
// LoadLevel only records "main". The scene is built at the end of the first of the step's two
// frames, and its scripts wake and start in the second.
Step("start", () => Application.LoadLevel("main"));
Step("Play", () => Scenes.Find("Play").GetComponent<ActionButton>().LoadLevelScene());
Step("level 1", () => Scenes.Find("level01").GetComponent<ActionButton>().LoadLevel());
Step("swim", () => { }, 60);
// MoveJoystick is made only in level scenes, so the stick can be fetched only after level 1 is
// built. The next two steps press and release this same stick.
TouchStick stick = Scenes.Find("MoveJoystick").GetComponent<TouchController>().GetStick(0);
Step("stick right", () => stick.Press(new Vector2(0.5f, 0f)), 30);
Step("keys left and up", () => { stick.Release(); Input.SetAxis("Horizontal", -0.5f); Input.SetAxis("Vertical", 1f); }, 30);
// With frames 0 the step only clears the axes and prints; the loop below does the swimming.
Step("swim to the end", () => { Input.SetAxis("Horizontal", 0f); Input.SetAxis("Vertical", 0f); }, 0);
// Runs one frame at a time until the end or reload panel has a nonzero alpha, for at most 3000
// frames, which is 100 seconds of game time at a time scale of 1.
for (int frame = 0; frame < 3000 && Shown("EndLevelPanel") + Shown("ReloadPanel") == 0f; frame++) {
	Engine.Run(1);
}
Step("end of level", () => { }, 0);
Step("Continue", () => Scenes.Find("EndLevelPanel").GetComponent<Window>().Continue());
Step("swim", () => { }, 90);
Step("pause", () => Scenes.Find("PausePanel").GetComponent<Window>().ShowWindow());
Step("resume", () => Scenes.Find("PausePanel").GetComponent<Window>().HideWindow());
// A key set down counts only for the next frame, because Run clears it after Update, so each press
// needs its own step.
Step("Escape", () => Input.SetKeyDown(KeyCode.Escape));
Step("Escape", () => Input.SetKeyDown(KeyCode.Escape));
Step("Escape", () => Input.SetKeyDown(KeyCode.Escape));
Console.WriteLine(Engine.quit ? "quit" : "still running");

//Fa el pas, deixa passar els fotogrames i escriu l'estat del joc
static void Step (string name, Action action, int frames = 2) {
	// The action runs before the frames, so a level load it queues has already happened when the
	// state is printed.
	action();
	Engine.Run(frames);
	GameState game = GameState.Instance;
	// ToxicBar is made only from level 3 on, and neither bar exists outside level scenes. Object's
	// bool conversion turns a missing bar into a dash.
	GameObject life = GameObject.FindGameObjectWithTag("LifeBar"), toxin = GameObject.FindGameObjectWithTag("ToxicBar");
	Console.WriteLine("[" + name + "] scene " + Application.loadedLevelName
		+ ", life " + (life ? life.GetComponent<EnergyBar>().valueCurrent.ToString() : "-")
		+ ", toxin " + (toxin ? toxin.GetComponent<EnergyBar>().valueCurrent.ToString() : "-")
		+ ", level " + game.currentLevel + ", reached " + game.prefsvalues[0]
		+ ", stars " + string.Join(" ", game.prefsvalues.Skip(1)));
}

// Needs an object with this tag in the current scene. Level tags EndLevelPanel and ReloadPanel but
// leaves PausePanel untagged.
static float Shown (string panel) {
	return GameObject.FindGameObjectWithTag(panel).GetComponent<UIPanel>().alpha;
}
