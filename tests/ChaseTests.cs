// Job 8 (police chase) and the rules it rests on: PoliceGeneration's road and water branches, the stage's
// extra police (bike, diver) and DiverManager's lanes (issue 7, items 7 and 8). Chases come at whole minutes
// of the ride's clock; the tests set that clock (and the stage and water mode as ObstacleManager sets them)
// while the tutorial picture holds the first ride, so the police zone is the first row laid.
using UnityEngine;
using Xunit;

public class ChaseTests
{
	// A ride whose first row is the zone of this chase stage, on water when asked. Meeting it shows the first
	// chase's picture, and the center van or boat waits while it shows (police move only while a ride runs,
	// issue 5) until a touch.
	static Character Chase(int stage, bool water)
	{
		Character rider = GameOverTests.ToTutorial();
		ObstacleManager.policeModeCount = stage - 1;
		ObstacleManager.waterRoadMode = ObstacleManager.RTWtransitionRoadMode = water;
		RoadPanning.time = 60f;
		Play.Tap(240, 400);
		Assert.True(GameOverTests.WaitFor("PoliceTutorial", 10));
		Transform police = GameObject.Find(water ? "CenterBoat" : "CenterVan").transform;
		Vector3 parked = police.position;
		Play.Wait(3);
		Assert.Equal(parked, police.position);
		Play.Tap(240, 400);
		return rider;
	}

	static bool Ahead(Transform police, Character rider)
	{
		return police.position.z > rider.transform.position.z;
	}

	static string Multiplier()
	{
		foreach (ScreenItem item in EngineHost.Screen)
		{
			if (item.Style == "HUD_Multiplier")
			{
				return item.Text;
			}
		}
		return null;
	}

	// Job 8: at a chase minute the next row is a police zone; meeting it shows the first chase's picture, seen
	// for good after a touch; then the van comes up ahead with its warning lights, the rider keeps out of its
	// spray, and when it leaves the HUD's multiplier is 2.
	[Fact]
	public void FirstChaseShowsItsPictureThenTheVanComesAndTheMultiplierRises()
	{
		Character rider = Chase(1, false);
		Assert.Equal(1, PlayerPrefs.GetInt("PoliceMode"));
		Assert.True(GameOverTests.WaitFor("WarningLightTwo", 3));
		EngineHost.Key(KeyCode.LeftArrow);
		Transform van = GameObject.Find("CenterVan").transform;
		Assert.True(Play.Until(delegate { return Ahead(van, rider); }, 5));
		Assert.Equal("1", Multiplier());
		Assert.True(Play.Until(delegate { return Multiplier() == "2"; }, 30));
		Assert.Equal(Enumerations.CharacterState.Moving, rider.state);
	}

	// PoliceGeneration's road branch: a zone at stage 2 sends the van and the bike armed for it, from the right
	// only, once.
	[Fact]
	public void RoadChaseStageTwoSendsTheVanAndTheRightBike()
	{
		Character rider = Chase(2, false);
		Transform right = GameObject.Find("RightBike").transform;
		Transform left = GameObject.Find("LeftBike").transform;
		Assert.True(Play.Until(delegate { return Ahead(right, rider); }, 7));
		Assert.True(Play.Until(delegate { return Ahead(GameObject.Find("CenterVan").transform, rider); }, 5));
		Assert.False(Ahead(left, rider));
		Assert.False(ObstacleManager.policeBike);
	}

	// Issue 7, item 8, and PoliceGeneration's water branch: a water chase at stage 2 sends a boat and arms a
	// diver, who comes at the rider's lane from ahead.
	[Fact]
	public void WaterChaseStageTwoSendsABoatAndADiver()
	{
		Character rider = Chase(2, true);
		EngineHost.Key(KeyCode.LeftArrow);
		Transform diver = GameObject.Find("RightDiver").transform;
		Assert.True(Play.Until(delegate { return Ahead(diver, rider); }, 9));
		Assert.Equal(-2.2f, diver.position.x, 3);
		Assert.True(Ahead(GameObject.Find("CenterBoat").transform, rider));
		Assert.False(ObstacleManager.policeBike);
	}

	// Issue 7, item 7, and DiverManager.GetArea: at water stage 5 the left diver takes the left lane and the
	// right diver the right one, the first time round too.
	[Fact]
	public void FirstLeftDiverTakesTheLaneItsStageGives()
	{
		Character rider = Chase(5, true);
		EngineHost.Key(KeyCode.LeftArrow);
		Transform left = GameObject.Find("LeftDiver").transform;
		Transform right = GameObject.Find("RightDiver").transform;
		Assert.True(Play.Until(delegate { return Ahead(left, rider); }, 9));
		Assert.Equal(-2.2f, left.position.x, 3);
		Assert.True(Ahead(right, rider));
		Assert.Equal(2.2f, right.position.x, 3);
	}
}
