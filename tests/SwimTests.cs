/*
 * Checks PlayerMovement along the waypoints, stick and key steering, rotating obstacles and
 * EnemyMovement in level scenes. The player or enemy is placed directly, the waypoint index or
 * input axes are set, and counted frames are run; the expected numbers count 30 frames a second.
 */
using UnityEngine;
using Xunit;

public class SwimTests : Game {

	static PlayerMovement swimmer {
		get { return player.GetComponent<PlayerMovement>(); }
	}

	[Fact]
	public void PlayerSwimsEachWaypointInTurnAtTheLevelSpeed () {
		OpenLevel(1);
		// 29 frames at the level 1 speed put the player between z 3.4 and 3.6 with y still 0,
		// playing swimmingFast.
		Engine.Run(29);
		Assert.InRange(player.position.z, 3.4f, 3.6f);
		Assert.Equal(0f, player.position.y);
		Assert.True(player.GetComponent<Animation>().IsPlaying("swimmingFast"));

		// Reaching the point at z 29.5 while heading for waypoint 2 moves the index to 3 and sets
		// speed 4; repeating it keeps 4, and reaching the end from waypoint 5 wraps the index to
		// 0.
		swimmer.currentWaypoint = 2;
		player.position = new Vector3(0f, 0f, 29.5f);
		Engine.Run(1);
		Assert.Equal((3, 4f), (swimmer.currentWaypoint, swimmer.speed));
		swimmer.currentWaypoint = 2;
		player.position = new Vector3(0f, 0f, 29.5f);
		Engine.Run(1);
		Assert.Equal(4f, swimmer.speed);
		swimmer.currentWaypoint = 5;
		player.position = new Vector3(4f, 0f, 59.5f);
		Engine.Run(1);
		Assert.Equal(0, swimmer.currentWaypoint);

		NewGame();
		OpenLevel(4);
		// Level 4 starts at speed 4.1; a waypoint raised to y 5 with controlY set pulls the player
		// above 0.5 within 30 frames.
		Assert.Equal(4.1f, swimmer.speed);
		Scenes.Find("Waypoint1").transform.position = new Vector3(0f, 5f, 10f);
		Get<Waypoints>("Waypoint1").controlY = true;
		Engine.Run(30);
		Assert.True(player.position.y > 0.5f);
	}

	[Fact]
	public void StickSteersWhilePressedTheKeysOtherwiseAndOnlyWhileResumed () {
		OpenLevel(1);
		// While pressed, the stick overrides the opposite Horizontal axis and moves the player
		// right; after release the -1 axis moves it back left.
		TouchStick stick = Get<TouchController>("MoveJoystick").GetStick(0);
		stick.Press(new Vector2(1f, 0f));
		Input.SetAxis("Horizontal", -1f);
		Engine.Run(10);
		float x = player.position.x;
		Assert.True(x > 0.5f);
		stick.Release();
		Engine.Run(10);
		Assert.True(player.position.x < x);
		Input.SetAxis("Horizontal", 0f);
		// Vertical 1 for 15 frames leaves y within 0.01 of 1, and -1 for 15 frames brings it back
		// to 0.
		Input.SetAxis("Vertical", 1f);
		Engine.Run(15);
		Assert.InRange(player.position.y, 0.99f, 1.01f);
		Input.SetAxis("Vertical", -1f);
		Engine.Run(15);
		Assert.InRange(player.position.y, -0.01f, 0.01f);

		// Once paused, ten frames must leave the position exactly unchanged.
		game.SetGameState(state.Paused);
		Vector3 before = player.position;
		Engine.Run(10);
		Assert.Equal(before, player.position);
	}

	[Fact]
	public void TouchingAnObstacleCostsLifeOnceAndStunsForThreeSeconds () {
		OpenLevel(1);
		// Meeting an obstacle while heading for waypoint 1 takes 25 of 100 life, logs hit and
		// attaches the hit effect; collided then stays set with idle playing while the player
		// drifts back, and clears 90 to 91 frames after the hit, about three seconds.
		swimmer.currentWaypoint = 1;
		player.position = new Vector3(-2.5f, 0f, 13.8f);
		Engine.Run(1);
		Assert.Equal(75, life.valueCurrent);
		Assert.Contains("Sound: hit", Lines());
		Assert.Contains(player.gameObject.GetComponentsInChildren<Transform>(), t => t.name == "CFX_Hit_C White(Clone)");
		Engine.Run(1);
		Assert.True(swimmer.collided);
		Assert.True(player.GetComponent<Animation>().IsPlaying("idle"));
		float z = player.position.z;
		Engine.Run(88);
		Assert.True(swimmer.collided);
		Assert.True(player.position.z < z);
		Engine.Run(2);
		Assert.False(swimmer.collided);

		// Touching Obstacle1 again keeps life at 75.
		player.position = Scenes.Find("Obstacle1").transform.position;
		Engine.Run(1);
		Assert.Equal(75, life.valueCurrent);
	}

	[Fact]
	public void RotatingObstacleTurnsWhileResumedOnly () {
		BuildLevel(1);
		// Speed 1.5 for ten frames turns Obstacle2 to 15 degrees; pausing holds it there, and
		// Obstacle1 does not turn.
		Get<Obstacle>("Obstacle2").speedarray = new[] { 1.5f };
		Engine.Run(10);
		Transform rock = Scenes.Find("Obstacle2").transform;
		Assert.InRange(rock.eulerAngles.z, 14.9f, 15.1f);
		game.PauseGame();
		Engine.Run(10);
		Assert.InRange(rock.eulerAngles.z, 14.9f, 15.1f);
		Assert.Equal(0f, Scenes.Find("Obstacle1").transform.eulerAngles.z);
	}

	[Fact]
	public void EnemyRacesThePlayerAndBitesFromTheSide () {
		OpenLevel(2);
		EnemyMovement enemy = Get<EnemyMovement>("Enemy");
		Assert.Equal(5f, enemy.speed);
		// An enemy 3 ahead of the player drops from 5 to 3.6, cannot bite, and keeps 3.6 over
		// further frames.
		enemy.transform.position = new Vector3(0f, 0f, player.position.z + 3f);
		Engine.Run(1);
		Assert.Equal(3.6f, enemy.speed, 0.001f);
		Assert.False(enemy.canbite);
		Engine.Run(3);
		Assert.Equal(3.6f, enemy.speed, 0.001f);

		enemy.transform.position = new Vector3(3f, 0f, player.position.z);
		Engine.Run(1);
		//Al costat del jugador un cop aquest ha nedat el fotograma
		enemy.transform.position = new Vector3(0.9f, 0f, player.position.z + 4f / 30f);
		// Beside the player the enemy takes speed 4 and can bite, but life drops by 25 only on the
		// next frame, with the bite logged, the explosion attached and the wait set 7 s ahead.
		Engine.Run(1);
		Assert.Equal(100, life.valueCurrent);
		Assert.Equal(4f, enemy.speed);
		Assert.True(enemy.canbite);
		Engine.Run(1);
		Assert.Equal(75, life.valueCurrent);
		Assert.Contains("Mordida!!", Lines());
		Assert.Contains(player.gameObject.GetComponentsInChildren<Transform>(), t => t.name == "CFX_SmallExplosion(Clone)");
		Assert.Equal(Time.time + 7f, enemy.waitedtime, 0.05f);
	}

	[Fact]
	public void EnemyWaitsAfterCrashingIntoAnObstacleOrAnotherEnemy () {
		OpenLevel(2);
		EnemyMovement enemy = Get<EnemyMovement>("Enemy");
		// Running into Obstacle1 sets the wait 3 s ahead; meeting another CharacterController
		// tagged Enemy, with the wait cleared first, sets it 0.5 s ahead.
		enemy.transform.position = Scenes.Find("Obstacle1").transform.position;
		Engine.Run(1);
		Assert.Equal(Time.time + 3f, enemy.waitedtime, 0.05f);

		GameObject other = new GameObject("Enemy2");
		other.tag = "Enemy";
		other.AddComponent<CharacterController>().transform.position = new Vector3(0f, -20f, 0f);
		enemy.transform.position = other.transform.position;
		enemy.waitedtime = 0f;
		Engine.Run(1);
		Assert.Equal(Time.time + 0.5f, enemy.waitedtime, 0.05f);
	}
}
