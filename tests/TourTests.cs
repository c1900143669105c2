/*
 * Runs the host program's entry point end to end: its status lines must show level one finished
 * with three stars, tutorial02 resumed, and Engine.quit set.
 */
using UnityEngine;
using Xunit;

public class TourTests : Game {

	[Fact]
	public void HostTourFinishesLevelOneAndQuitsFromMain () {
		typeof(Scenes).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
		Assert.Contains("[end of level] scene tutorial01, life 100, toxin -, level 2, reached 2, stars 3 -1 -1 -1 -1 -1 -1 -1", Lines());
		Assert.Contains("[resume] scene tutorial02, life 100, toxin -, level 2, reached 2, stars 3 -1 -1 -1 -1 -1 -1 -1", Lines());
		Assert.True(Engine.quit);
	}
}
