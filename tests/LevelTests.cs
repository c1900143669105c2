/*
 * Checks level scenes built through the shared Game base: the level 3 toxin bar and oxygen tank,
 * fog and warning per level, track pieces shown around the player, the camera scripts and
 * waypoints. Each test opens a level, moves the player or sets component fields directly, then
 * runs a counted number of frames and reads the result from components, object counts or console
 * lines. Tests that must set fields before Start use BuildLevel and run the Start frame through
 * their own Engine.Run call.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Game {

	[Fact]
	public void ToxicBarFillsEachSecondAndPoisonsWhenFull () {
		OpenLevel(3);
		EnergyBar toxin = Get<EnergyBar>("ToxicBar");
		Assert.Equal(10, toxin.valueMax);
		// Sixty frames raise the toxin to 2, one unit per 30 frames, the same frame length the
		// 4f/30f offset in SwimTests uses.
		Engine.Run(60);
		Assert.Equal(2, toxin.valueCurrent);
		// A bar forced to its maximum of 10 must, within one frame, empty itself, take 25 from a
		// life of 100 to give (0, 75), log the gas sound and attach the yellow skull effect to the
		// player.
		toxin.valueCurrent = 10;
		Engine.Run(1);
		Assert.Equal((0, 75), (toxin.valueCurrent, life.valueCurrent));
		Assert.Contains("Sound: gas", Lines());
		Assert.Contains(player.gameObject.GetComponentsInChildren<Transform>(), t => t.name == "CFX2_SkullEyes Yellow(Clone)");
	}

	[Fact]
	public void OxygenTankBobsAndTakesHalfTheToxinWhenTouched () {
		OpenLevel(3);
		Transform tank = Scenes.Find("OxygenTank").transform;
		// Ten frames let the tank bob: x and z stay at the placed 0 and 25, while y must stay
		// between 0.1 and 0.5.
		Engine.Run(10);
		Assert.Equal((0f, 25f), (tank.position.x, tank.position.z));
		Assert.InRange(tank.position.y, 0.1f, 0.5f);
		EnergyBar toxin = Get<EnergyBar>("ToxicBar");
		// Touching with toxin 7 leaves 2, so the tank removes 5, half of valueMax; the tank must
		// still exist 30 frames after the touch and be gone by 32.
		toxin.valueCurrent = 7;
		player.position = tank.position;
		Engine.Run(1);
		Assert.Equal(2, toxin.valueCurrent);
		Assert.Contains("Sound: oxygen", Lines());
		Engine.Run(29);
		Assert.NotNull(Get<OxygenTank>("OxygenTank"));
		Engine.Run(2);
		Assert.Equal(0, Count("OxygenTank"));

		// ReduceToxic called directly at 5 also removes 5, reaching 0.
		toxin.valueCurrent = 5;
		Get<ToxicBar>("ToxicBar").ReduceToxic();
		Assert.Equal(0, toxin.valueCurrent);
	}

	[Fact]
	public void WaterIsCleanOrToxicWithItsFogAndWarning () {
		// Level 1 expects its own fog red value and the warning off; level 3 expects another
		// value, fog on and the warning on.
		OpenLevel(1);
		Assert.Equal(0.086f, RenderSettings.fogColor.r);
		Assert.False(Get<ShowWarning>("Warning").enabled);
		// Resets the engine and GameState so nothing from level 1 carries into level 3.
		NewGame();
		OpenLevel(3);
		Assert.Equal(0.306f, RenderSettings.fogColor.r);
		Assert.True(RenderSettings.fog);
		Assert.True(Get<ShowWarning>("Warning").enabled);
	}

	/// <summary>
	/// Builds a seven-character mask of which Piece0 to Piece6 renderers are enabled, for example
	/// "1110000" when only the first three show.
	/// </summary>
	static string Shown () {
		return string.Concat(Enumerable.Range(0, 7).Select(d => Get<Renderer>("Piece" + d).enabled ? "1" : "0"));
	}

	[Fact]
	public void PiecesShowFromBehindThePlayerToTheNextCorner () {
		OpenLevel(1);
		Assert.Equal("1110000", Shown());
		Assert.Equal(3, Count("PFB_Bubbles(Clone)"));
		Assert.True(Get<Renderer>("Obstacle2").enabled);
		// At z 15 the player reaches depth 1 and a fourth piece shows; at z 25 the window slides
		// to pieces 1 to 4, and at x 2, z 35 to pieces 2 to 5.
		player.position = new Vector3(0f, 0f, 15f);
		Engine.Run(1);
		Assert.Equal(1, player.GetComponent<PlayerMovement>().currentdepth);
		Assert.Equal("1111000", Shown());
		player.position = new Vector3(0f, 0f, 25f);
		Engine.Run(1);
		Assert.Equal("0111100", Shown());
		player.position = new Vector3(2f, 0f, 35f);
		Engine.Run(1);
		Assert.Equal("0011110", Shown());
		// One more frame, and across the whole run the corner sound must be logged exactly once.
		Engine.Run(1);
		Assert.Single(Lines(), l => l == "Sound: corner");
	}

	[Fact]
	public void CameraFollowsBehindZoomsTurnsWithTheMouseAndMutesWhilePaused () {
		// Building without the Start frame lets the camera rotation set next be in place when the
		// camera script starts.
		BuildLevel(1);
		Transform camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
		camera.rotation = Quaternion.Euler(20f, 0f, 0f);
		Engine.Run(5);
		Assert.Equal(20f, camera.eulerAngles.x, 0.1f);
		//Mira l'alcaria del jugador, targetHeight
		Assert.Equal(1.5f, Distance(camera.position, player.position + new Vector3(0f, 0.1f, 0f)), 0.01f);
		Assert.True(camera.position.z < player.position.z);
		// Scrolling in for 30 frames must bring the camera from 1.5 to 0.15 away from the same
		// target point.
		Input.SetAxis("Mouse ScrollWheel", 1f);
		Engine.Run(30);
		Assert.Equal(0.15f, Distance(camera.position, player.position + new Vector3(0f, 0.1f, 0f)), 0.01f);
		Input.SetAxis("Mouse ScrollWheel", 0f);

		// With mouse X input allowed, button 0 held and Mouse X at 1, ten frames turn the yaw from
		// 0 to 40 degrees, 4 a frame.
		camera.GetComponent<CameraControllercs>().allowMouseInputX = true;
		Input.SetMouseButton(0, true);
		Input.SetAxis("Mouse X", 1f);
		Engine.Run(10);
		Assert.Equal(40f, camera.eulerAngles.y, 0.1f);

		// Pausing must mute the camera's AudioSource within a frame, and resuming must unmute it.
		game.PauseGame();
		Engine.Run(1);
		Assert.True(camera.GetComponent<AudioSource>().mute);
		game.ResumeGame();
		Engine.Run(1);
		Assert.False(camera.GetComponent<AudioSource>().mute);
	}

	[Fact]
	public void ToggleMoveMakesTheCameraFollowTheTurn () {
		BuildLevel(1);
		Transform camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
		// With the rear lock off and the game paused, a player turned to 90 degrees leaves the
		// camera yaw at 0; only the Toggle Move axis makes it follow to 90 within 30 frames.
		camera.GetComponent<CameraControllercs>().lockToRearOfTarget = false;
		Engine.Run(1);
		game.SetGameState(state.Paused);
		player.rotation = Quaternion.Euler(0f, 90f, 0f);
		Engine.Run(5);
		Assert.Equal(0f, camera.eulerAngles.y, 0.1f);
		Input.SetAxis("Toggle Move", 1f);
		Engine.Run(30);
		Assert.Equal(90f, camera.eulerAngles.y, 0.1f);
	}

	[Fact]
	public void OtherCamerasFollowAndFeelTheWalls () {
		OpenLevel(1);
		// Given only a target and a rotation, MyCam must settle within two frames 1.5 from the
		// player and at the player's height.
		MyCam follower = new GameObject("MyCam").AddComponent<MyCam>();
		follower.target = player.gameObject;
		follower.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		Engine.Run(2);
		Assert.Equal(1.5f, Distance(follower.transform.position, player.position), 0.01f);
		Assert.Equal(player.position.y, follower.transform.position.y, 0.01f);

		// The feeler sits at z -20 and a thin wall is placed 0.3 to its left, then 0.3 to its
		// right; each frame must print only the matching side, and the split ends with an empty
		// string after the final newline.
		new GameObject("Feeler").AddComponent<CameraController>().transform.position = new Vector3(0f, 0f, -20f);
		GameObject wall = new GameObject("Wall");
		wall.AddComponent<Collider>().size = new Vector3(0.2f, 1f, 1f);
		foreach ((float x, string line) in new[] { (-0.3f, "choca a la izquierda"), (0.3f, "choca a la derecha") }) {
			wall.transform.position = new Vector3(x, 0f, -20f);
			// Emptying the writer's buffer makes Lines hold only this frame's output.
			console.GetStringBuilder().Clear();
			Engine.Run(1);
			Assert.Equal(new[] { line, "" }, Lines());
		}
		// At x 1 the wall is out of reach, so the frame prints nothing and only the empty string
		// remains.
		wall.transform.position = new Vector3(1f, 0f, -20f);
		console.GetStringBuilder().Clear();
		Engine.Run(1);
		Assert.Equal(new[] { "" }, Lines());

		//MyCam mira a dalt nomes la capa 9
		GameObject ceiling = new GameObject("Ceiling");
		ceiling.AddComponent<Collider>().size = new Vector3(1f, 0.1f, 2f);
		ceiling.transform.position = player.position + new Vector3(0f, 0.1f, 0f);
		Engine.Run(1);
		Assert.DoesNotContain("alguna vez", Lines());
		// The same ceiling over the player is ignored on the default layer and reported once moved
		// to layer 9.
		ceiling.layer = 9;
		Engine.Run(1);
		Assert.Contains("alguna vez", Lines());
	}

	[Fact]
	public void WaypointsKeepTheStartAndWarnWhenNotConnected () {
		OpenLevel(1);
		// Waypoint1 must be the static start; a new unconnected waypoint logs the warning on its
		// next frame.
		Assert.Same(Get<Waypoints>("Waypoint1"), Waypoints.start);
		Assert.DoesNotContain("Warning: This waypoint is not connected!", Lines());
		new GameObject("Loose").AddComponent<Waypoints>();
		Engine.Run(1);
		Assert.Contains("Warning: This waypoint is not connected!", Lines());
	}
}
