// The police chase and the rules it rests on: PoliceGeneration's road and water branches, the stage's
// extra police (bike, diver) and DiverManager's lanes. Chases come at whole minutes
// of the ride's clock; the tests set that clock (and the stage and water mode as ObstacleManager sets them)
// while the tutorial picture holds the first ride, so the police zone is the first row laid.
using System.Reflection;
using UnityEngine;
using Xunit;

public class ChaseTests
{
	// A ride whose first row is the zone of this chase stage, on water when asked. Meeting it shows the first
	// chase's picture, and the center van or boat waits while it shows (police move only while a ride runs)
	// until a touch. The bikes' and divers' clocks start where a last stage's follow loops may have
	// left them.
	static Character Chase(int stage, bool water, float policeClock = 0f)
	{
		Character rider = GameOverTests.ToTutorial();
		BindingFlags own = BindingFlags.NonPublic | BindingFlags.Instance;
		typeof(PoliceManager).GetField("stateTime", own).SetValue(GameObject.Find("Police").GetComponent<PoliceManager>(), policeClock);
		typeof(DiverManager).GetField("stateTime", own).SetValue(GameObject.Find("Divers").GetComponent<DiverManager>(), policeClock);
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

	// At a chase minute the next row is a police zone; meeting it shows the first chase's picture, seen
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
	// only, once, after the stage's delay also when a last stage's bikes left their clock past it; the bike's
	// attack clip plays out once it is near (it was cut off the next frame).
	[Fact]
	public void RoadChaseStageTwoSendsTheVanAndTheRightBike()
	{
		Character rider = Chase(2, false, 30f);
		Transform right = GameObject.Find("RightBike").transform;
		Transform left = GameObject.Find("LeftBike").transform;
		Assert.False(right.GetComponent<PolicePunchingBehaviour>().startFollowing);
		Assert.True(Play.Until(delegate { return Ahead(right, rider); }, 7));
		Animation bike = right.GetComponent<Animation>();
		Assert.True(Play.Until(delegate { return bike.IsPlaying("attackRight"); }, 5));
		Play.Wait(0.3f);
		Assert.True(bike.IsPlaying("attackRight"));
		Assert.True(Play.Until(delegate { return Ahead(GameObject.Find("CenterVan").transform, rider); }, 5));
		Assert.False(Ahead(left, rider));
		Assert.False(ObstacleManager.policeBike);
	}

	// PoliceGeneration's water branch: a water chase at stage 2 sends a boat and arms a
	// diver, who comes at the rider's lane from ahead, after the stage's delay also when a last stage's divers
	// left their clock past it.
	[Fact]
	public void WaterChaseStageTwoSendsABoatAndADiver()
	{
		Character rider = Chase(2, true, 30f);
		Assert.False(GameObject.Find("RightDiver").GetComponent<SwimmweJump>().startFollowing);
		EngineHost.Key(KeyCode.LeftArrow);
		Transform diver = GameObject.Find("RightDiver").transform;
		Assert.True(Play.Until(delegate { return Ahead(diver, rider); }, 9));
		Assert.Equal(-2.2f, diver.position.x, 3);
		Assert.True(Ahead(GameObject.Find("CenterBoat").transform, rider));
		Assert.False(ObstacleManager.policeBike);
	}

	// DiverManager.GetArea: at water stage 5 the left diver takes the left lane and the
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

	// CopVanManager and PoliceBoatManager: a shield hit while a wave is still starting stops the police for
	// good; the van or boat (met on the jet-ski) never comes and the multiplier stays (the wave started again
	// once its start-up ran out, and its end raised the multiplier).
	[Fact]
	public void ShieldHitWhileAWaveStartsStopsThePoliceForGood()
	{
		foreach (bool water in new[] { false, true })
		{
			Character rider = Chase(1, water);
			if (water)
			{
				rider.SwitchCharacter();
			}
			PlayerDataFile.ShieldCount = 1;
			EngineHost.Key(KeyCode.Space);
			Play.Wait(0.1f);
			GameObject barrier = GameOverTests.AtRider("Barrier", rider);
			Play.Wait(0.2f);
			UnityEngine.Object.Destroy(barrier);
			Play.Wait(5);
			Assert.Equal(Enumerations.CharacterState.Moving, rider.state);
			Assert.Equal(1, RoadPanning.multiplier);
			Assert.False(Ahead(GameObject.Find(water ? "CenterBoat" : "CenterVan").transform, rider));
		}
	}
}
