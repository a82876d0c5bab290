/*
 * Runs a level's parking spots one at a time. A coroutine waits for the managers and the player
 * car, then finds the spots by name and leaves only the current one active. Each frame the car,
 * and its trailer when there is one, is tested against that spot; a match freezes the car and
 * raises onParkingComplete. Cargo spots then run two chained camera tweens that move cargo between
 * spot and car, while spots without cargo wait for the truck's animation. Both paths end in
 * UpdateParking, which moves on to the next spot or raises onLevelComplete.
 */
using System.Collections;
using UnityEngine;

public class CheckParking : MonoBehaviour
{
    /// <summary>
    /// Entry i is the scene object named Parking_i, so the number of children under the level's
    /// parking root must match those names.
    /// </summary>
    internal GameObject[] parkingPosition;
    private CarManager carManager;
    private GameObject player;
    private float distance;
    private int nrOfParkings;
    internal int currentNrParking;
    private GameObject cargoPoint;
    private ITweenAnimation tween;
    private Vector3 previousPositionWatchPoint;
    /// <summary>
    /// Set when the current spot is accepted and cleared in UpdateParking, so ParkingCorect fires
    /// once per spot rather than on every frame the car stays in place.
    /// </summary>
    private bool parkingComplete;
    private GameObject pufAnimation;

    private UpgradesPrefabManager upgradesPrefabManager;
    private ParkingCargo parkingCargo;
    private bool isParked;
    private GameStatus gameStatus;
    private bool showAnimationOnCarCargo;
    /// <summary>
    /// Both are read from the current spot's ParkingCargo; pickUpCargo means cargo goes from spot
    /// to car rather than car to spot. It is only refreshed for cargo spots, so it is read only
    /// behind carHasCargo.
    /// </summary>
    private bool pickUpCargo;
    private bool carHasCargo;

    private FireTruck truck;

    public delegate void LevelComplete();
    public event LevelComplete onLevelComplete;

    public delegate void ParkingComplete(bool hasFire);
    public event ParkingComplete onParkingComplete;

    /// <summary>
    /// The null check avoids invoking an event with no subscribers, which would throw.
    /// </summary>
    private void TriggerLevelCompleteEvent()
    {
        if (onLevelComplete != null)
        {
            onLevelComplete();
        }
    }

    private void TriggerParkingCompleteEvent(bool hasFire)
    {
        if (onParkingComplete != null)
        {
            onParkingComplete(hasFire);
        }
    }

    private void Start()
    {
        currentNrParking = 0;
        StartCoroutine("InitializareParcare");
    }

    /// <summary>
    /// Retries each lookup once per frame until it succeeds. Until the spots are gathered
    /// nrOfParkings stays 0, so Update checks nothing meanwhile.
    /// </summary>
    private IEnumerator InitializareParcare()
    {
        print("Update it`s working just when the player it`s close to the parking");
        tween = GameManager.Instance.GetTweenAnimationManager();
        while (tween == null)
        {
            tween = GameManager.Instance.GetTweenAnimationManager();
            yield return null;
        }

        player = LevelManager.Instance.playerGo;
        while (player == null)
        {
            player = LevelManager.Instance.playerGo;
            yield return null;
        }

        carManager = player.GetComponent<CarManager>();
        while (carManager == null)
        {
            carManager = player.GetComponent<CarManager>();
            yield return null;
        }

        gameStatus = GameManager.Instance.GetGameStatus();
        while (gameStatus == null)
        {
            gameStatus = GameManager.Instance.GetGameStatus();
            yield return null;
        }

        nrOfParkings = LevelManager.Instance.getParking.transform.childCount;

        parkingPosition = new GameObject[nrOfParkings];
        for (int i = 0; i < nrOfParkings; i++)
        {
            parkingPosition[i] = GameObject.Find("Parking_" + i).gameObject;
        }

        // A car carrying its own UpgradesPrefabManager has no trailer; otherwise the cargo sits on
        // the trailer. CheckIfParked uses the same test to choose its rules.
        if (player.GetComponent<UpgradesPrefabManager>())
        {
            upgradesPrefabManager = player.GetComponent<UpgradesPrefabManager>();
        }
        else
        {
            upgradesPrefabManager = LevelManager.Instance.trailerPlayer.GetComponent<UpgradesPrefabManager>();
        }

        truck = LevelManager.Instance.playerGo.GetComponent<FireTruck>();

        SetActiveParkings();
        SetInitialCargoOnCar();
    }

    private void Update()
    {
        if (currentNrParking < nrOfParkings)
        {
            CheckIfParked();
        }
    }

    /// <summary>
    /// Destroyed spots compare equal to null and are skipped. The current spot's cargo settings are
    /// loaded into the shared fields.
    /// </summary>
    private void SetActiveParkings()
    {
        if (currentNrParking < nrOfParkings)
        {
            for (int i = 0; i < nrOfParkings; i++)
            {
                if (i != currentNrParking && parkingPosition[i] != null)
                {
                    parkingPosition[i].SetActive(false);
                }

                if (i == currentNrParking && parkingPosition[i] != null)
                {
                    parkingPosition[i].SetActive(true);
                    parkingCargo = parkingPosition[i].GetComponent<ParkingCargo>();
                    if (parkingCargo.hasCargo)
                    {
                        carHasCargo = true;
                        pickUpCargo = parkingCargo.pickUpCargo;
                        showAnimationOnCarCargo = upgradesPrefabManager.HasCargoOnCurrentUpgrade();

                        // Only a pick-up spot shows its cargo before the truck arrives.
                        if (pickUpCargo)
                        {
                            EnableCargoOnParking();
                        }
                    }
                    else
                    {
                        carHasCargo = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called once, so it reflects spot 0: a pick-up run starts with an empty car, and a delivery
    /// run starts with that spot's cargo already on the car.
    /// </summary>
    private void SetInitialCargoOnCar()
    {
        if (carHasCargo)
        {
            if (pickUpCargo)
            {
                upgradesPrefabManager.DisableAllCargos();
            }
            else
            {
                upgradesPrefabManager.DisableAllCargos();
                upgradesPrefabManager.EnableCargoOnCar(parkingCargo.GetCargoName());
            }
        }
    }
    private void EnableCargoOnParking()
    {
        parkingCargo.EnableObjects();
    }

    private void DisableCargoOnParking()
    {
        parkingCargo.DisableObjects();
    }

    private void DisableCargoOnCar()
    {
        upgradesPrefabManager.DisableAllCargos();
    }

    private void EnableCargoOnCar()
    {
        upgradesPrefabManager.DisableAllCargos();
        upgradesPrefabManager.EnableCargoOnCar(parkingCargo.GetCargoName());
    }

    /// <summary>
    /// Passes when the car is within 0.4 units of the spot on the ground plane and its heading is
    /// within 7 degrees of the spot's yaw plus 180. Example: a spot at yaw 90 gives a target of
    /// 270, so a car at 275 (delta 5) passes and one at 280 fails.
    /// </summary>
    private void CheckIfParked()
    {
        bool verificationPark = true;

        if (player.GetComponent<UpgradesPrefabManager>())
        {
            if (Vector2.Distance(new Vector2(parkingPosition[currentNrParking].transform.position.x, parkingPosition[currentNrParking].transform.position.z), new Vector2(player.transform.position.x, player.transform.position.z)) <= 0.4f)
            {
                if (Mathf.Abs(Mathf.DeltaAngle(parkingPosition[currentNrParking].transform.eulerAngles.y + 180, player.transform.eulerAngles.y)) <= 7)
                {
                    // favorable cazul
                }
                else
                {
                    verificationPark = false;
                }
            }
            else
            {
                verificationPark = false;
            }
        }
        else
        {
            // With a trailer, car and trailer headings must also differ by under 20 degrees before
            // the spot tests run.
            if (Mathf.Abs(Mathf.DeltaAngle(player.transform.eulerAngles.y, LevelManager.Instance.trailerPlayer.transform.eulerAngles.y)) < 20)
            {
                if (Vector2.Distance(new Vector2(parkingPosition[currentNrParking].transform.position.x, parkingPosition[currentNrParking].transform.position.z), new Vector2(player.transform.position.x, player.transform.position.z)) <= 0.4f)
                {
                    if (Mathf.Abs(Mathf.DeltaAngle(parkingPosition[currentNrParking].transform.eulerAngles.y + 180, player.transform.eulerAngles.y)) <= 7)
                    {
                        // favorable cazul
                    }
                    else
                    {
                        verificationPark = false;
                    }
                }
                else
                {
                    verificationPark = false;
                }
            }
            else
            {
                verificationPark = false;
            }
        }

        if (verificationPark)
        {
            if (parkingComplete == false)
            {
                // A delivery clears the car's cargo at once with a puff. Spots without cargo skip
                // the camera sequence.
                if (carHasCargo)
                {
                    if (pickUpCargo == false)
                    {
                        DisableCargoOnCar();
                        PufAnimaton(true);
                    }

                    ParkingCorect(true);
                    parkingPosition[currentNrParking].transform.FindChild("Sign").renderer.material.SetColor("_TintColor", new Color(1f, 1f, 1f, 1f));
                }
                else
                {
                    ParkingCorect(false);
                }
            }
        }
    }

    /// <summary>
    /// Only x and z of position and rotation are copied from the first cargo item, so the prefab
    /// keeps its own height and yaw. On the car with no visible cargo, the puff stays where the
    /// prefab spawns.
    /// </summary>
    private void PufAnimaton(bool _onCarAnimation)
    {
        pufAnimation = Instantiate(Resources.Load("Particles/Smoke_Car_" + LevelManager.Instance.currentCar)) as GameObject;

        if (_onCarAnimation)
        {
            if (showAnimationOnCarCargo)
            {
                pufAnimation.transform.position = new Vector3(upgradesPrefabManager.cargoItmes[0].transform.position.x, pufAnimation.transform.position.y, upgradesPrefabManager.cargoItmes[0].transform.position.z);
                pufAnimation.transform.eulerAngles = new Vector3(upgradesPrefabManager.cargoItmes[0].transform.eulerAngles.x, pufAnimation.transform.eulerAngles.y, upgradesPrefabManager.cargoItmes[0].transform.eulerAngles.z);
            }
        }
        else
        {
            pufAnimation.transform.position = new Vector3(parkingCargo.cargo[0].transform.position.x, pufAnimation.transform.position.y, parkingCargo.cargo[0].transform.position.z);
            pufAnimation.transform.eulerAngles = new Vector3(parkingCargo.cargo[0].transform.eulerAngles.x, pufAnimation.transform.eulerAngles.y, parkingCargo.cargo[0].transform.eulerAngles.z);
        }
    }

    /// <summary>
    /// The string names the method run on this object when the tween ends. FirstAnimationFinished
    /// and SecondAnimationFishied are reached only this way, so their names must match these
    /// strings.
    /// </summary>
    private void MoveCamera(float xPos, float yPos, float zPos, string _onCompleteMethod)
    {
        print("OnCompleteMethod " + _onCompleteMethod);
        tween.MakeTween(MoveTween.MoveTo,
                      LevelManager.Instance.inGameCameraManager.watchPointForward.gameObject,
                      xPos,
                      yPos,
                      zPos,
                      2,
                      iTween.EaseType.linear,
                      false,
                      _onCompleteMethod,
                      gameObject, 0f, string.Empty);
    }

    /// <summary>
    /// The camera has reached the spot's cargo. The cargo vanishes from a pick-up spot or appears
    /// on a delivery spot under a puff, then the camera returns to the saved position.
    /// </summary>
    private void FirstAnimationFinished()
    {
        if (carHasCargo)
        {
            if (pickUpCargo)
            {
                DisableCargoOnParking();
            }
            else
            {
                EnableCargoOnParking();
            }
        }
        PufAnimaton(false);

        MoveCamera(previousPositionWatchPoint.x, previousPositionWatchPoint.y, previousPositionWatchPoint.z, "SecondAnimationFishied");
    }

    /// <summary>
    /// The camera is back. A pick-up shows the cargo on the car with a puff, while a delivery
    /// repeats the clear done on arrival.
    /// </summary>
    private void SecondAnimationFishied()
    {
        if (carHasCargo)
        {
            if (pickUpCargo)
            {
                EnableCargoOnCar();
                PufAnimaton(true);
            }
            else
            {
                DisableCargoOnCar();
            }
        }

        UpdateParking();
    }

    /// <summary>
    /// Making the car kinematic keeps physics from moving it off the spot during the animation.
    /// </summary>
    private void ParkingCorect(bool _makeAnimation)
    {
        Debug.Log("ParkingCorect");
        Debug.Log("parkingPosition [currentNrParking]." + parkingPosition[currentNrParking].transform.FindChild("Sign").renderer.material);
        TriggerParkingCompleteEvent(parkingCargo.hasFire);

        parkingPosition[currentNrParking].transform.FindChild("Sign").renderer.material.SetColor("_TintColor", new Color(1f, 1f, 1f, 1f));
        LevelManager.Instance.playerGo.rigidbody.isKinematic = true;
        parkingComplete = true;

        if (_makeAnimation)
        {
            if (carHasCargo)
            {
                MoveCamera(parkingCargo.cargo[0].transform.position.x, parkingCargo.cargo[0].transform.position.y, parkingCargo.cargo[0].transform.position.z, "FirstAnimationFinished");
                // Saved for the return tween in FirstAnimationFinished.
                previousPositionWatchPoint = LevelManager.Instance.inGameCameraManager.watchPointForward.position;
            }
        }
        else
        {
            // Spots without cargo advance only when the truck's animation ends.
            truck.onAnimationComplete += UpdateParking;
        }
    }

    /// <summary>
    /// Example with three spots: finishing index 2 raises the count to 3, which equals
    /// nrOfParkings, so the level completes, the car stays kinematic and Update stops checking.
    /// Otherwise the car is freed, the spot just finished is destroyed and the next one is
    /// activated.
    /// </summary>
    private void UpdateParking()
    {
        // Only the fire truck has a FireTruck, and only the parking without cargo subscribed to it.
        if (truck != null)
            truck.onAnimationComplete -= UpdateParking;
        parkingComplete = false;
        currentNrParking++;
        LevelManager.Instance.parkingAnimationState = false;
        if (currentNrParking == nrOfParkings)
        {
            TriggerLevelCompleteEvent();
        }
        else
        {
            LevelManager.Instance.playerGo.rigidbody.isKinematic = false;
            Destroy(parkingPosition[currentNrParking - 1]);
            SetActiveParkings();
        }
    }
}
