// Playing a level out: the parking sequence, damage and failure, and completion with its reward.
// The stand-in has no dynamics, so the truck is placed on a spot and hits are handed to CarManager.
using UnityEngine;
using Xunit;

public class LevelPlayTests : GameTest
{
	static void Park (LevelManager lm, int spot, float dx = 0, float heading = 0)
	{
		lm.playerGo.transform.position = GameContent.ParkingPosition (spot) + new Vector3 (dx, 0, 0);
		lm.playerGo.transform.eulerAngles = new Vector3 (0, heading, 0);
		Step (3);
	}

	[Fact]
	public void ParkingDropsTheCargoOffThenPicksItUpAndTheLastSpotCompletesTheLevel ()
	{
		LevelManager lm = GameContent.StartLevel (1);
		GameObject[] spots = lm.checkParking.parkingPosition;
		GameObject truckCargo = lm.playerGo.transform.Find ("Crate").gameObject;
		Transform watchPoint = lm.inGameCameraManager.watchPointForward;
		Assert.True (spots[0].activeSelf);
		Assert.False (spots[1].activeSelf);
		Assert.True (truckCargo.activeSelf);
		// A drop-off spot's cargo appears only at the drop.
		GameObject spotCargo = spots[0].transform.Find ("Crate").gameObject;
		Assert.False (spotCargo.activeSelf);

		// Parked means within 0.4 units and 7 degrees of the spot's heading reversed.
		Park (lm, 0, dx: 0.45f);
		Park (lm, 0, heading: 8);
		Assert.False (lm.playerGo.rigidbody.isKinematic);
		Park (lm, 0, dx: 0.3f, heading: 353);
		Assert.True (lm.playerGo.rigidbody.isKinematic);
		Assert.False (truckCargo.activeSelf);
		Assert.NotNull (GameObject.Find ("Smoke_Car_1(Clone)"));
		Assert.Equal (Color.white, spots[0].transform.Find ("Sign").renderer.material.GetColor ("_TintColor"));
		// The camera goes over to the spot's cargo and back, then the next spot takes over.
		Vector3 cargo = spotCargo.transform.position;
		Assert.True (GameContent.StepUntil (() => (watchPoint.position - cargo).magnitude < 0.01f, 130));
		Step ();
		Assert.True (spotCargo.activeSelf);
		Assert.True (GameContent.StepUntil (() => lm.checkParking.currentNrParking == 1, 130));
		Assert.True ((lm.playerGo.transform.TransformPoint (0, 1, 5) - watchPoint.position).magnitude < 0.001f);
		Assert.True (spots[0] == null);
		Assert.True (spots[1].activeSelf);
		Assert.True (spots[1].transform.Find ("Crate").gameObject.activeSelf);
		Assert.False (lm.playerGo.rigidbody.isKinematic);

		// A pick-up: the cargo leaves the spot and shows on the truck once the camera is back.
		Park (lm, 1);
		Assert.False (truckCargo.activeSelf);
		Assert.True (GameContent.StepUntil (() => !lm.startGame, 260));
		Assert.True (truckCargo.activeSelf);
		Assert.False (spots[1].transform.Find ("Crate").gameObject.activeSelf);
		Assert.Contains ("FinishLevel:Level01", GA.Events);
		Assert.True (lm.playerGo.rigidbody.isKinematic);
	}

	[Fact]
	public void TheFireTruckPutsTheFireOutBeforeTheSequenceGoesOn ()
	{
		// With the truck the game's data gives it, the fire level has no fire and goes on as any other.
		LevelManager lm = GameContent.StartLevel (GameContent.FireLevel);
		Assert.Null (GameObject.Find ("FOC"));
		Park (lm, 0);
		Assert.True (GameContent.StepUntil (() => lm.checkParking.currentNrParking == 1, 260));

		lm = GameContent.PlayLevel (GameContent.FireLevel, GameContent.FireTruck);
		ParticleEmitter water = GameObject.Find ("Water1").GetComponent<ParticleEmitter> ();
		ParticleSystem fire = GameObject.Find ("FOC").transform.Find ("Fire1").GetComponent<ParticleSystem> ();
		Assert.Equal (0, water.maxEmission);
		Assert.Equal (5, fire.emissionRate);

		Park (lm, 0);
		Assert.Equal (60, water.maxEmission);
		Step (100);
		Assert.InRange (fire.emissionRate, 0.1f, 4);
		Assert.Equal (0, lm.checkParking.currentNrParking);
		Assert.True (GameContent.StepUntil (() => lm.checkParking.currentNrParking == 1, 120));
		Assert.Equal (0, fire.emissionRate);
		Assert.Equal (0, water.maxEmission);
		Assert.True (lm.checkParking.parkingPosition[1].activeSelf);
	}

	[Fact]
	public void HitsTurnTheGaugeAndShrinkTheStarBarAndTotalDamageFailsTheLevelOnce ()
	{
		LevelManager lm = GameContent.StartLevel (0);
		Transform gauge = GameObject.Find ("HUD_Life").transform, bar = GameObject.Find ("HUD_StarBarBar").transform;
		float angle = gauge.eulerAngles.z, scale = bar.localScale.x;
		// Time alone takes half the bar over the level's 145 s.
		Step (60);
		Assert.Equal (scale - 1 / 290f, bar.localScale.x, 4);

		// Each hit on the DamageObjects or Bot layer counts: 9 degrees on the gauge, 0.05 of the bar.
		scale = bar.localScale.x;
		Hit (lm, "DamageObjects");
		Hit (lm, "Bot");
		Hit (lm, "Default");
		Assert.Equal (2, lm.showDamage);
		Assert.Equal (-18, Mathf.DeltaAngle (angle, gauge.eulerAngles.z), 3);
		Assert.Equal (scale - 0.1f - 3 / 60f / 290f, bar.localScale.x, 4);
		Assert.Null (GameObject.Find ("LevelFailed_Popup"));

		Hit (lm, "DamageObjects", 18);
		Assert.NotNull (GameObject.Find ("LevelFailed_Popup"));
		Assert.False (lm.startGame);
		float time = lm.timeManager.GetFloatTime ();
		Hit (lm, "Bot", 5);
		Step (10);
		Assert.Single (Object.FindObjectsOfType (typeof(InGameLevelFailedPopup)));
		Assert.Equal (time, lm.timeManager.GetFloatTime ());
		Assert.Equal (4, Status.GetFuel ());
	}

	[Fact]
	public void AFirstCompletionPaysInFullGivesTheFuelBackAndSavesTheProgress ()
	{
		LevelManager lm = GameContent.StartLevel (0);
		Park (lm, 0);
		Assert.True (GameContent.StepUntil (() => GameObject.Find ("LevelCompleted_Popup") != null, 600));
		Step ();

		Assert.Equal (3, lm.numberOfStars);
		Assert.Equal ("You earned 3 stars", Text ("StarsText").text);
		Assert.Equal ("Cash earned: 800 $", Text ("CashText").text);
		Assert.Equal (5, Status.GetFuel ());

		Restart ();
		Assert.True (GameContent.Boot ());
		Assert.Equal (1, Status.GetCurrentLevel ());
		Assert.Equal (800, Status.GetTotalCoins ());
		Assert.Equal (3, Status.GetStarsAchievedPerLevel (0));
		Assert.Equal (800, Status.saves[0].levels[0].coinsAchieved);
	}

	[Fact]
	public void AReplayPaysOnlyTheImprovementOnAtLeastAFifthAndKeepsTheBestStars ()
	{
		Assert.True (GameContent.Boot ());
		Level saved = Status.saves[0].levels[0];
		saved.starsAchieved = 2;
		saved.coinsAchieved = 100;
		LevelManager lm = GameContent.PlayLevel (0);
		Hit (lm, "DamageObjects", 19);
		Park (lm, 0);
		Assert.True (GameContent.StepUntil (() => GameObject.Find ("LevelCompleted_Popup") != null, 600));
		Step ();

		// The bar is nearly empty: one star and the minimum of 800 / 5, less the 100 paid before.
		Assert.Equal (1, lm.numberOfStars);
		Assert.Equal (60, lm.coinsToShowOnLevelComplete);
		Assert.Equal (60, Status.GetTotalCoins ());
		Assert.Equal (160, saved.coinsAchieved);
		Assert.Equal (2, saved.starsAchieved);
		Assert.Equal (0, Status.GetCurrentLevel ());
		Assert.EndsWith ("60 $", Text ("CashText").text);
	}

	[Fact]
	public void TheLastLevelEndsWithTheGameCompletedPopupWhoseMenuButtonGoesToTheTitle ()
	{
		LevelManager lm = GameContent.StartLevel (14);
		for (int i = 0; i < GameContent.ParkingCount (14); i++) {
			Park (lm, i);
			Assert.True (GameContent.StepUntil (() => lm.checkParking.currentNrParking == i + 1, 260));
		}
		Assert.True (GameContent.StepUntil (() => GameObject.Find ("GameCompleted_Popup") != null, 300));
		Assert.Null (GameObject.Find ("LevelCompleted_Popup"));
		Assert.Contains ("FinishLevel:Level14", GA.Events);

		Press ("MenuButton_InGameGameCompletedPopup", "TitleScreen");
	}
}
