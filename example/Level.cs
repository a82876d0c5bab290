// The level scenes and what a level loads: the trucks, the guide arrow and the cargo smoke. The
// ground is the x-z plane, from z = 20 on, clear of the interfaces built at the origin: the truck
// starts at CarPosition facing +z and parks at the spots in turn, each facing -z, so a parked truck
// faces +z again (the check wants the spot's heading reversed).
using UnityEngine;

public static partial class GameContent
{
	/// <summary>The level whose first spot is a fire instead of cargo when it is played with the fire
	/// truck, which alone clears it.</summary>
	public const int FireLevel = 7;
	public const int FireTruck = 2, SnowTruck = 3;
	public static readonly Vector3 carPosition = new Vector3 (0, 0, 20);

	/// <summary>Level n has 1 + n % 3 spots: even ones drop the cargo off, odd ones pick it up.</summary>
	public static int ParkingCount (int level)
	{
		return 1 + level % 3;
	}

	public static Vector3 ParkingPosition (int spot)
	{
		return new Vector3 (spot * 20, 0, 40);
	}

	/// <summary>Boots to the title screen and plays a level (see PlayLevel).</summary>
	public static LevelManager StartLevel (int level, int car = 1, bool tutorial = false)
	{
		return Boot () ? PlayLevel (level, car, tutorial) : null;
	}

	/// <summary>Starts a level as the level-select screen does: the selected level set, its scene
	/// loaded through the game's loader. The save's per-level car picks the truck (every level of
	/// the game's data uses car 1). Unless asked for, the tutorial counts as seen, so the game
	/// starts at once. Returns the LevelManager once the loader reports the level loaded.</summary>
	public static LevelManager PlayLevel (int level, int car = 1, bool tutorial = false)
	{
		GameStatus status = GameManager.Instance.GetGameStatus ();
		GameProperties save = status.saves[status.currentSave];
		save.levels[level].currentCar = car;
		// The save keeps camera offsets for car 1 only; other cars start from the same ones.
		if (save.cameraPropertiesSaves.Length < car) {
			CameraPropertiesSaves first = save.cameraPropertiesSaves[0];
			save.cameraPropertiesSaves = new CameraPropertiesSaves[car];
			for (int i = 0; i < car; i++)
				save.cameraPropertiesSaves[i] = first;
		}
		if (!tutorial)
			status.SetTutorialScreenState (false);
		status.SetSelectedLevel (level);
		lastLoadedInterface = null;
		GameManager.Instance.GetAssetLoader ().LoadNewScene ("Level" + level, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString ());
		if (!StepUntil (() => lastLoadedInterface == "Level" + level, 600))
			return null;
		return (LevelManager)Object.FindObjectOfType (typeof(LevelManager));
	}

	static void RegisterLevels ()
	{
		int levels = new GameProperties ().levels.Length;
		for (int i = 0; i < levels; i++) {
			int level = i;
			EngineHost.RegisterScene ("Level" + level, () => BuildLevel (level));
		}
		for (int i = 1; i <= SnowTruck; i++) {
			int car = i;
			EngineHost.RegisterPrefab ("Cars/Truck_" + car, () => BuildTruck (car));
			EngineHost.RegisterPrefab ("Particles/Smoke_Car_" + car, () => new GameObject ("Smoke_Car_" + car));
		}
		EngineHost.RegisterPrefab ("Arrow", BuildArrow);
	}

	static void BuildLevel (int level)
	{
		new GameObject ("LevelScripts").AddComponent<LevelManager> ();
		GameObject camera = new GameObject ("Main Camera");
		camera.AddComponent<Camera> ();
		camera.transform.position = carPosition + new Vector3 (0, 8, -12);
		new GameObject ("CarPosition").transform.position = carPosition;
		new GameObject ("ToRay").transform.position = new Vector3 (0, 50, 30);
		GameObject parkings = new GameObject ("Parkings");
		bool onFire = level == FireLevel && GameManager.Instance.GetGameStatus ().GetCurrentLevelCar () == FireTruck;
		for (int i = 0; i < ParkingCount (level); i++) {
			GameObject spot = Child (parkings, "Parking_" + i, 0, 0);
			spot.transform.position = ParkingPosition (i);
			spot.transform.eulerAngles = new Vector3 (0, 180, 0);
			spot.layer = LayerMask.NameToLayer ("Parking");
			spot.AddComponent<BoxCollider> ().size = new Vector3 (3, 0.1f, 6);
			GameObject sign = Child (spot, "Sign", 0, 0);
			sign.AddComponent<MeshRenderer> ().material.SetColor ("_TintColor", new Color (1, 1, 1, 0.3f));
			ParkingCargo cargo = spot.AddComponent<ParkingCargo> ();
			if (onFire && i == 0) {
				cargo.hasFire = true;
				cargo.cargo = new GameObject[0];
				GameObject fire = new GameObject ("FOC");
				fire.transform.position = ParkingPosition (i) + new Vector3 (0, 0, 4);
				Particles (fire, "Fire1");
				Particles (fire, "Fire2");
			} else {
				cargo.hasCargo = true;
				cargo.pickUpCargo = i % 2 == 1;
				cargo.cargo = new GameObject[] { Child (spot, "Crate", 3, 0) };
			}
		}
	}

	/// <summary>Truck_1 is a plain truck, Truck_2 the fire truck with its water cannon, Truck_3 the
	/// snow truck with its spray. Front wheels steer, rear wheels drive.</summary>
	static GameObject BuildTruck (int car)
	{
		GameObject root = new GameObject ("Truck_" + car);
		root.AddComponent<Rigidbody> ();
		TruckProperties properties = root.AddComponent<TruckProperties> ();
		properties.cameraProperties = new CameraProperties ();
		properties.engineProperties = new EngineProperties ();
		properties.engineProperties.engineSound = SoundNames.EngineSmallTruck + car - 1;
		Car truck = car == FireTruck ? root.AddComponent<FireTruck> () : car == SnowTruck ? root.AddComponent<SnowTruck> () : root.AddComponent<Car> ();
		truck.centerOfMass = Child (root, "CenterOfMass", 0, 0.3f).transform;
		truck.wheels = new Wheel[4];
		for (int i = 0; i < 4; i++) {
			GameObject wheel = Child (root, "Wheel" + i, i % 2 == 0 ? -1 : 1, 0.5f);
			wheel.transform.localPosition += new Vector3 (0, 0, i < 2 ? 1.5f : -1.5f);
			truck.wheels[i] = new Wheel { collider = wheel.AddComponent<WheelCollider> (), graphics = Child (root, "Wheel" + i + "_Mesh", 0, 0).transform, hasTraction = i >= 2, isFixed = i >= 2 };
		}
		root.AddComponent<UpgradesPrefabManager> ().cargoItmes = new GameObject[] { Child (root, "Crate", 0, 1.5f) };
		Child (root, "Stop", 0, 1).transform.localPosition += new Vector3 (0, 0, -2.5f);
		Child (root, "Marsalier", 0, 1).transform.localPosition += new Vector3 (0, 0, -2.5f);
		Child (root, "ArrowToWatch", 0, 3);
		Child (root, "WatchPoint", 0, 1).transform.localPosition += new Vector3 (0, 0, 5);
		Child (root, "FrontCameraPoint", 0, 1).transform.localPosition += new Vector3 (0, 0, 5);
		if (car == FireTruck)
			Child (Child (root, "WATER", 0, 2), "Water1", 0, 0).AddComponent<ParticleEmitter> ();
		if (car == SnowTruck) {
			GameObject snow = Child (root, "Snow Particle", 0, 0.5f);
			for (int i = 1; i <= 4; i++)
				Particles (snow, "Snow" + i);
		}
		return root;
	}

	static GameObject BuildArrow ()
	{
		GameObject root = new GameObject ("Arrow");
		Child (root, "ArrowMesh", 0, 0).AddComponent<MeshRenderer> ();
		return root;
	}

	static GameObject Particles (GameObject parent, string name)
	{
		GameObject go = Child (parent, name, 0, 0);
		go.AddComponent<ParticleSystem> ();
		return go;
	}
}
