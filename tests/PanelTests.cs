/*
 * Checks the end-of-level, reload and pause windows and the ad calls logged to the console.
 * AssertPaused reads every sign of a pause together: timeScale, GameState and whether the pause,
 * menu and joystick controls are enabled. Finish sets the player at the final wall so a level ends
 * in one frame; window methods are then called directly and a frame is run where a scene load
 * follows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PanelTests : Game {

	static void AssertPaused (bool paused) {
		Assert.Equal(paused ? 0f : 1f, Time.timeScale);
		Assert.Equal(paused ? state.Paused : state.Resumed, game.gameState);
		Assert.Equal(!paused, Get<UIButton>("PauseButton").enabled);
		Assert.Equal(!paused, Get<UIButton>("MenuButton").enabled);
		Assert.Equal(!paused, Get<TouchController>("MoveJoystick").enabled);
	}

	//El jugador arriba a la paret del final
	static void Finish () {
		player.GetComponent<PlayerMovement>().currentWaypoint = 5;
		player.position = new Vector3(4f, 0f, 57.3f);
		Engine.Run(1);
	}

	[Fact]
	public void ReachingTheLastObstacleSavesStarsUnlocksTheNextLevelAndContinues () {
		// Finishing level 1 at full life lights three stars, saves 3 and raises both currentLevel
		// and lastlevelCompleted to 2; Continue reopens tutorial02 with time running.
		OpenLevel(1);
		Finish();
		Assert.Contains("Sound: levelCompleted", Lines());
		Assert.Equal(1f, Get<UIPanel>("EndLevelPanel").alpha);
		AssertPaused(true);
		Assert.Equal(new[] { 1f, 1f, 1f }, new[] { "Star1", "Star2", "Star3" }.Select(s => Get<UISprite>(s).alpha));
		Assert.Equal(3, PlayerPrefs.GetInt("starsForLevel1"));
		Assert.Equal((2, 2), (game.currentLevel, PlayerPrefs.GetInt("lastlevelCompleted")));
		Get<Window>("EndLevelPanel").Continue();
		Engine.Run(1);
		Assert.Equal(("tutorial02", 1f), (Application.loadedLevelName, Time.timeScale));

		// Continue after levels 2, 4, 7 and 8 loads tutorial03, level05, level08 and finish.
		foreach ((int level, string next) in new[] { (2, "tutorial03"), (4, "level05"), (7, "level08"), (8, "finish") }) {
			OpenLevel(level);
			Finish();
			Get<Window>("EndLevelPanel").Continue();
			Engine.Run(1);
			Assert.Equal(next, Application.loadedLevelName);
		}
	}

	[Fact]
	public void StarsComeFromLifeAndOnlyABetterScoreIsSaved () {
		// Life 90 gives 3 stars, 50 gives 2 and 49 gives 1; with 2 already saved the stored value
		// is Max(2, stars), so 3 replaces it but 1 does not.
		foreach ((int left, int stars) in new[] { (90, 3), (50, 2), (49, 1) }) {
			NewGame();
			PlayerPrefs.SetInt("starsForLevel1", 2);
			OpenLevel(1);
			life.valueCurrent = left;
			Get<Window>("EndLevelPanel").ShowWindow();
			Assert.Equal(stars >= 2 ? 1f : 0f, Get<UISprite>("Star2").alpha);
			Assert.Equal(stars >= 3 ? 1f : 0f, Get<UISprite>("Star3").alpha);
			Assert.Equal(System.Math.Max(2, stars), PlayerPrefs.GetInt("starsForLevel1"));
		}
	}

	[Fact]
	public void LosingAllLifeOffersToReloadOrLeave () {
		OpenLevel(1);
		// Hitting Obstacle1 with 25 life left logs the fail sound and shows the reload panel
		// paused; ReloadLevel brings back tutorial01 with life 100 and time running after two
		// frames.
		life.valueCurrent = 25;
		player.position = Scenes.Find("Obstacle1").transform.position;
		Engine.Run(1);
		Assert.Contains("Sound: fail", Lines());
		Assert.Equal(1f, Get<UIPanel>("ReloadPanel").alpha);
		AssertPaused(true);
		Get<Window>("ReloadPanel").ReloadLevel();
		Engine.Run(2);
		Assert.Equal(("tutorial01", 100, 1f), (Application.loadedLevelName, life.valueCurrent, Time.timeScale));

		// CancelReload with life left only hides the panel and resumes; with life 0 it loads main
		// on the next frame.
		Get<Window>("ReloadPanel").ShowWindow();
		Get<Window>("ReloadPanel").CancelReload();
		Assert.Equal(0f, Get<UIPanel>("ReloadPanel").alpha);
		AssertPaused(false);
		life.valueCurrent = 0;
		Get<Window>("ReloadPanel").ShowWindow();
		Get<Window>("ReloadPanel").CancelReload();
		Engine.Run(1);
		Assert.Equal(("main", 1f), (Application.loadedLevelName, Time.timeScale));
	}

	[Fact]
	public void PausePanelStopsTheGameShowsAnAdAndResumesOrQuits () {
		OpenLevel(1);
		Get<Window>("PausePanel").ShowWindow();
		Assert.Equal(1f, Get<UIPanel>("PausePanel").alpha);
		AssertPaused(true);
		// Showing the pause panel logs the pause ad load; HideWindow undoes the pause, while
		// QuitGame loads main with timeScale back at 1.
		Assert.Contains("Java: com.unity.wrapper.LeadBoltUnity.loadAd(YOUR_PAUSE_SECTION_ID)", Lines());
		Get<Window>("PausePanel").HideWindow();
		Assert.Equal(0f, Get<UIPanel>("PausePanel").alpha);
		AssertPaused(false);
		Get<Window>("PausePanel").ShowWindow();
		Get<Window>("PausePanel").QuitGame();
		Engine.Run(1);
		Assert.Equal(("main", 1f), (Application.loadedLevelName, Time.timeScale));
	}

	/// <summary>
	/// Counts console lines equal to the text, summed over every scene opened so far.
	/// </summary>
	int Times (string line) {
		return Lines().Count(l => l == line);
	}

	[Fact]
	public void AdsShowTheBannerInMenusAndTutorialsAndBubblesOnEverySecondVisitToMain () {
		const string banner = "Java: com.unity.wrapper.LeadBoltUnity.loadAd(YOUR_BANNER_SECTION_ID)";
		const string bubbles = "Java: com.unity.wrapper.LeadBoltUnity.loadAd(YOUR_BUBBLES_SECTION_ID)";
		const string destroy = "Java: com.unity.wrapper.LeadBoltUnity.destroyAd()";
		// Each main visit raises CounterAdMain; the bubbles ad appears on the second visit but not
		// on the third, so after three visits it was logged once.
		Open("main");
		Assert.Equal((1, 0, 1), (Times(banner), Times(bubbles), PlayerPrefs.GetInt("CounterAdMain")));
		Open("levels");
		Open("main");
		Assert.Equal((3, 1, 2), (Times(banner), Times(bubbles), Times(destroy)));
		Open("levels");
		Assert.Equal(4, Times(destroy));
		Open("main");
		Assert.Equal((1, 3), (Times(bubbles), PlayerPrefs.GetInt("CounterAdMain")));

		// Tutorial 2 adds banner loads up to 6, while level 4 adds none.
		OpenLevel(2);
		Assert.Equal(6, Times(banner));
		OpenLevel(4);
		Assert.Equal(6, Times(banner));
	}
}
