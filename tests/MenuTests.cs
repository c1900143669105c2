/*
 * Drives the menu scenes and the progress kept by GameState: Escape and ActionButton methods move
 * between main, levels and level scenes, the level select reads saved progress from PlayerPrefs,
 * and GameState raises events, pauses time and saves values. Button methods are called directly
 * and a frame is then run so the requested scene load happens, while GameState calls are checked
 * at once.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game {

	/// <summary>
	/// Sets Escape down and runs one frame so the open scene's key handler reacts.
	/// </summary>
	static void Key () {
		Input.SetKeyDown(KeyCode.Escape);
		Engine.Run(1);
	}

	[Fact]
	public void ButtonsAndBackKeyMoveBetweenMainLevelsAndTutorials () {
		Open("main");
		Get<ActionButton>("Play").LoadLevelScene();
		Engine.Run(1);
		Assert.Equal("levels", Application.loadedLevelName);
		// Escape goes from levels back to main, and from main it sets Engine.quit instead of
		// loading a scene.
		Key();
		Assert.Equal("main", Application.loadedLevelName);
		Key();
		Assert.True(Engine.quit);

		Open("levels");
		Get<ActionButton>("Back").LoadMain();
		Engine.Run(1);
		Assert.Equal("main", Application.loadedLevelName);
		// quit is still set from the Escape press above, so it is cleared first or the Quit button
		// check would pass without the button.
		Engine.quit = false;
		Get<ActionButton>("Quit").QuitApplication();
		Assert.True(Engine.quit);

		// Escape in level 1 returns to levels, while in level 4 it leaves level04 loaded.
		OpenLevel(1);
		Key();
		Assert.Equal("levels", Application.loadedLevelName);
		OpenLevel(4);
		Key();
		Assert.Equal("level04", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectLocksLevelsPastTheLastReachedAndLightsSavedStars () {
		// With lastlevelCompleted 2, level02 is enabled at alpha 1 and level03 disabled at 0.3.
		// Stars lists the button's own sprite first, then its three stars, so level02 with 1 saved
		// star gives 1, 1, 0, 0.
		PlayerPrefs.SetInt("lastlevelCompleted", 2);
		PlayerPrefs.SetInt("starsForLevel1", 3);
		PlayerPrefs.SetInt("starsForLevel2", 1);
		Open("levels");
		Assert.True(Get<UIButton>("level02").enabled);
		Assert.Equal(1f, Get<UISprite>("level02").alpha);
		Assert.False(Get<UIButton>("level03").enabled);
		Assert.Equal(0.3f, Get<UISprite>("level03").alpha);
		Assert.Equal(new[] { 1f, 1f, 1f, 1f }, Stars("level01"));
		Assert.Equal(new[] { 1f, 1f, 0f, 0f }, Stars("level02"));
		Assert.Equal(new[] { 0.3f, 0f, 0f, 0f }, Stars("level03"));

		// With no saved progress only level01 is enabled.
		NewGame();
		Open("levels");
		Assert.True(Get<UIButton>("level01").enabled);
		Assert.False(Get<UIButton>("level02").enabled);
	}

	static float[] Stars (string button) {
		return System.Array.ConvertAll(Scenes.Find(button).GetComponentsInChildren<UISprite>(), s => s.alpha);
	}

	[Fact]
	public void LevelButtonOpensItsLevelAndRaisesTheLastReached () {
		// Opening level 2 with 3 reached keeps the reached value, resumes, and loads tutorial02 on
		// the next frame; from a fresh game, level 1 raises the reached level to 1.
		PlayerPrefs.SetInt("lastlevelCompleted", 3);
		Open("levels");
		Get<ActionButton>("level02").LoadLevel();
		Assert.Equal(2, game.currentLevel);
		Assert.Equal(3, PlayerPrefs.GetInt("lastlevelCompleted"));
		Assert.Equal(state.Resumed, game.gameState);
		Engine.Run(1);
		Assert.Equal("tutorial02", Application.loadedLevelName);

		NewGame();
		Open("levels");
		Get<ActionButton>("level01").LoadLevel();
		Assert.Equal(1, game.prefsvalues[0]);
		Assert.Equal(1, PlayerPrefs.GetInt("lastlevelCompleted"));
	}

	[Fact]
	public void ProgressIsReadOnFirstUseAndSaved () {
		PlayerPrefs.SetInt("lastlevelCompleted", 2);
		PlayerPrefs.SetInt("starsForLevel1", 2);
		// The first read loads nine values, the reached level and stars for levels 1 to 8, with -1
		// where nothing is saved.
		Assert.Equal(new[] { 2, 2, -1, -1, -1, -1, -1, -1, -1 }, game.prefsvalues);
		// Index 0 writes lastlevelCompleted and index n writes starsForLevel n, as
		// UpdateStarsLevel does for level n.
		game.SavePrefValue(0, 5);
		game.SavePrefValue(3, 1);
		game.UpdateStarsLevel(4, 2);
		Assert.Equal(5, PlayerPrefs.GetInt("lastlevelCompleted"));
		Assert.Equal(1, PlayerPrefs.GetInt("starsForLevel3"));
		Assert.Equal(2, PlayerPrefs.GetInt("starsForLevel4"));
	}

	[Fact]
	public void StateChangesAreAnnouncedAndPausingStopsTime () {
		// Each setter raises its own event once; PauseGame sets timeScale 0 and Paused, ResumeGame
		// restores 1 and Resumed.
		int levelChanges = 0, stateChanges = 0;
		game.OnLevelChange += () => levelChanges++;
		game.OnStateChange += () => stateChanges++;
		game.SetCurrentLevel(1);
		game.SetGameState(state.Resumed);
		Assert.Equal((1, 1), (levelChanges, stateChanges));
		game.PauseGame();
		Assert.Equal((0f, state.Paused), (Time.timeScale, game.gameState));
		game.ResumeGame();
		Assert.Equal((1f, state.Resumed), (Time.timeScale, game.gameState));
	}

	[Fact]
	public void GUIButtonTurnsItsButtonOnAndOff () {
		OpenLevel(1);
		Get<GUIButton>("PauseButton").EnableGUIButton(false);
		Assert.False(Get<UIButton>("PauseButton").enabled);
		Get<GUIButton>("PauseButton").EnableGUIButton(true);
		Assert.True(Get<UIButton>("PauseButton").enabled);
	}
}
