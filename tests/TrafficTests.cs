// Traffic cars on their routes and the guide arrow, in a level started through the game's loader.
using UnityEngine;
using Xunit;

public class TrafficTests : GameTest
{
	static readonly Vector3 start = new Vector3 (40, 0, 20);

	/// <summary>Starts level 0 with one traffic route north from start, then round a diamond.</summary>
	static Transform StartWithTraffic ()
	{
		GameContent.StartLevel (0);
		GameContent.AddTraffic (start, new Vector3 (40, 0, 40), new Vector3 (60, 0, 60), new Vector3 (40, 0, 80), new Vector3 (20, 0, 60));
		Step ();
		return GameObject.Find ("Bot0(Clone)").transform;
	}

	[Fact]
	public void BotDrivesThroughItsWaypointsInTurn ()
	{
		Transform bot = StartWithTraffic ();
		Transform route = GameObject.Find ("Waypoints").transform;
		for (int i = 0; i < route.childCount; i++)
			Assert.True (GameContent.StepUntil (() => Vector3.Distance (bot.position, route.GetChild (i).position) < 1.5f, 300), "Waypoint_" + i);
		// Within 1 of the last, it turns toward the first at once, 1 degree a frame.
		Assert.True (GameContent.StepUntil (() => Vector3.Distance (bot.position, route.GetChild (route.childCount - 1).position) < 1, 30));
		float yaw = bot.eulerAngles.y;
		Step ();
		Assert.Equal (-1, Mathf.DeltaAngle (yaw, bot.eulerAngles.y), 2);
	}

	[Fact]
	public void BotStopsBehindACarAndAfterTenSecondsStoppedGoesBackToItsStart ()
	{
		Transform bot = StartWithTraffic ();
		Box ("Car", start + new Vector3 (0, 0, 10));
		Step (60);
		Vector3 stopped = bot.position;
		Assert.True (stopped.z > start.z + 1);
		Step (600);
		Assert.Equal (stopped, bot.position);
		Assert.True (GameContent.StepUntil (() => bot.position == start, 300));
	}

	[Fact]
	public void BotStandsFiveSecondsAfterACollisionThenDrivesOn ()
	{
		Transform bot = StartWithTraffic ();
		Step (30);
		bot.GetComponent<Bot> ().SendMessage ("OnCollisionEnter", new Collision (GameObject.Find ("Truck_1")));
		Vector3 hit = bot.position;
		Step (295);
		Assert.Equal (hit, bot.position);
		Step (10);
		Assert.True (bot.position.z > hit.z);
	}

	static Vector3 Flat (Vector3 direction)
	{
		direction.y = 0;
		return direction.normalized;
	}

	[Fact]
	public void ArrowPointsAtTheSpotAndHidesWhenItIsNearOrInSight ()
	{
		LevelManager level = GameContent.StartLevel (0);
		ArrowManager arrow = level.arrowManager;
		Transform truck = level.playerGo.transform;
		Renderer mesh = arrow.GetComponentInChildren<Renderer> ();
		// Far, with nothing on the way to ToRay: shown, and the parking check waits.
		// 2 above and 1 ahead of the truck's ArrowToWatch, turned flat toward the spot.
		Assert.Equal (GameObject.Find ("ArrowToWatch").transform.position + new Vector3 (0, 2, 1), arrow.transform.position);
		Assert.True (Vector3.Dot (arrow.transform.forward, Flat (GameContent.ParkingPosition (0) - arrow.transform.position)) > 0.9999f);
		Assert.True (mesh.enabled);
		Assert.False (level.checkParking.enabled);

		truck.position += new Vector3 (20, 0, 0);
		Step ();
		Assert.True (Vector3.Dot (arrow.transform.forward, Flat (GameContent.ParkingPosition (0) - arrow.transform.position)) > 0.9999f);

		// Within 10 of the spot on the ground: hidden, and the check runs.
		truck.position = GameContent.ParkingPosition (0) + new Vector3 (0, 0, -8);
		Step ();
		Assert.False (mesh.enabled);
		Assert.True (level.checkParking.enabled);

		// Far again, with the spot on the line to ToRay; then an obstacle in front of it.
		truck.position = GameContent.carPosition;
		GameObject.Find ("ToRay").transform.position = GameContent.ParkingPosition (0);
		Step ();
		Assert.False (mesh.enabled);
		Box ("DamageObjects", (truck.position + GameContent.ParkingPosition (0)) / 2);
		Step ();
		Assert.True (mesh.enabled);
	}
}
