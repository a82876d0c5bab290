/*
 * Holds the live game state and sits between it and the save manager. General settings are one
 * GeneralProperties object loaded and saved with index 0, while per-slot progress lives in the
 * saves array, indexed by currentSave. LoadGeneralProperties must run first, because it fetches
 * the save manager and the current slot that LoadGameProperties and the slot accessors rely on.
 * Most setters change the in-memory objects and raise requestGeneralSave or requestGameSave, and
 * SaveGameStatus then writes whichever part is flagged. Level accessors use selectedLevel unless
 * given an index, and car-indexed camera data uses the car number minus one.
 */
using UnityEngine;


public class GameStatus
{
	/// <summary>
	/// Starts with one slot; currentSave must stay below saves.Length for every slot accessor.
	/// </summary>
	public GameProperties[] saves = {new GameProperties()};
	public GeneralProperties savedProperties;
	public int currentSave;
	public int lastPlayabelLevel;
	public int selectedLevel;
	public int currentCar;
	public bool isSteeringWheel;
	public bool levelIsDone;
	public int coinsAchieved;
	public string lastInterface;
	public string lastPopUp;
	/// <summary>
	/// Listeners on onApplyFuel run only when TriggerApplyFuelEvent is called.
	/// </summary>
	public delegate void ApplyFuel ();
	public event ApplyFuel onApplyFuel;
	public enum Refill
	{
		inGameInterface,
		playUpgrades,
		addFuel,
		selectLevel
	}

	public Refill refill;

	private SaveManager saveManager;
	private int totalCars=6;
	public int nrOfTotalleveles=15;
	public int totalLevelsPerWorld = 15;
	/// <summary>
	/// Upper bound that SetFuel and AddFuel clamp slot fuel to.
	/// </summary>
	public int totalFuel=5;
	/// <summary>
	/// Flags read by SaveGameStatus: the general one covers savedProperties, the game one covers
	/// the current slot.
	/// </summary>
	private bool requestGeneralSave;
	private bool requestGameSave;
	/// <summary>
	/// Factory camera values per car, read by GetInitialCameraProperties and kept apart from the
	/// per-slot copies that GetCameraProperties reads.
	/// </summary>
	public CameraPropertiesSaves[] cameraPropertiesSaves={new CameraPropertiesSaves(11.76f,7.88f,180,11.55f,4,0)};


	public void TriggerApplyFuelEvent ()
	{
		// The null check avoids a NullReferenceException when nothing has subscribed.
		if (onApplyFuel != null) {
			onApplyFuel ();
		}
	}

	public void LoadGeneralProperties ()
	{
		// saveManager is assigned only here, so any load or save before this call has no manager.
		saveManager = Singleton<GameManager>.Instance.GetSaveManager ();
		savedProperties = saveManager.Load(0);
		// Both getters also copy the stored values into the matching fields.
		currentSave = GetCurrentSave ();
		isSteeringWheel = GetCurrentControl ();
	}

	public void LoadGameProperties ()
	{
		for (int i=0; i<saves.Length; i++) {
			// The cast selects the ISave<GameProperties> side of the manager, so Load returns slot
			// data instead of GeneralProperties.
			saves [i] = ((ISave<GameProperties>)saveManager).Load(i);
		}
		// Restored after loading, so selectedLevel starts at the last reached level and currentCar
		// matches the slot.
		lastPlayabelLevel = GetCurrentLevel ();
		selectedLevel = lastPlayabelLevel;
		currentCar = GetCurrentCar ();
	}

	public void ClearSave (int currentSave)
	{
		((ISave<GameProperties>)saveManager).Delete(currentSave);
		// Reloads the deleted slot so memory holds whatever Load now returns for it; no save flag
		// is set.
		saves [currentSave] = ((ISave<GameProperties>)saveManager).Load(currentSave);
	}
	
	public void SaveGameStatus ()
	{
		DebugMessages.Write ("save game status");
		if (requestGeneralSave) {
			Debug.Log("SAVE GENERAL");
			DebugMessages.Write("SAVE GENERAL");
			// General settings always use index 0; slot data uses the slot's own index.
			saveManager.Save (savedProperties, 0);
		}
		if (requestGameSave) {
			Debug.Log("SAVE GAME");
			DebugMessages.Write("SAVE GAME");
			saveManager.Save (saves [currentSave], currentSave);
		}
	}

	public CameraPropertiesSaves GetInitialCameraProperties (int _currentCar)
	{
		Debug.Log ("currentCar"+currentCar);
		Debug.Log ("!!!!!!!!!!!"+(cameraPropertiesSaves [_currentCar-1]).distance);
		// Reads the factory table, not the slot; car 1 maps to index 0.
		return (cameraPropertiesSaves[_currentCar-1]);
	}

	public CameraPropertiesSaves GetCameraProperties (int _currentCar)
	{
		Debug.Log ("currentCar"+_currentCar);
		return (saves [currentSave].cameraPropertiesSaves[_currentCar-1]);
	}
	public void SetCameraProperties (CameraPropertiesSaves _cameraProperties, int _currentCar)
	{
			requestGameSave = true;
			// Stores the given object itself in the slot's camera array.
			saves [currentSave].cameraPropertiesSaves[_currentCar-1] = _cameraProperties;
	}

	public void SetTutorialScreenState (bool _showTutorial)
	{
		requestGameSave = true;
		saves [currentSave].showTutorial = _showTutorial;
	}

	public bool GetTutorialScreenState ()
	{
		return saves [currentSave].showTutorial;
	}

	public int GetTotalCars ()
	{
		return totalCars;
	}

	public int GetTotalCoins ()
	{
		return saves [currentSave].totalCoins;
	}

	public void SetTotalCoins (int _totalCoins)
	{	
		// Flags only on a real change, so setting the same total requests no write;
		// SetCoinsAchievedPerLevel works the same way.
		if (saves [currentSave].totalCoins != _totalCoins) {
			requestGameSave = true;
			saves [currentSave].totalCoins = _totalCoins;
		}
	}

	/// <summary>
	/// Adds any amount and always flags, even for zero.
	/// </summary>
	public void AddCoins (int amount)
	{
			requestGameSave = true;
			saves [currentSave].totalCoins += amount;
	}

	public int GetCoinsLevel ()
	{
		return saves [currentSave].levels [selectedLevel].coins;
	}

	/// <summary>
	/// Index form of GetCoinsLevel; the no-argument form uses selectedLevel.
	/// </summary>
	public int GetCoinsLevel (int _currentLevel)
	{
		return saves [currentSave].levels [_currentLevel].coins;
	}

	public int GetCoinsAchievedPerLevel ()
	{
		return saves [currentSave].levels [selectedLevel].coinsAchieved;
	}

	public void SetCoinsAchievedPerLevel (int _coinsAchieved)
	{
		if (saves [currentSave].levels [selectedLevel].coinsAchieved != _coinsAchieved) {
			requestGameSave = true;
			saves [currentSave].levels [selectedLevel].coinsAchieved = _coinsAchieved;
		}
	}

	public int GetNumberOfLevelPerWorld ()
	{
		return totalLevelsPerWorld;

	}

	public int GetTotalFuel ()
	{
		return totalFuel;
	}

	public string GetLastInterface ()
	{
		return lastInterface;
	}

	public string GetLastPopUp ()
	{
		return lastPopUp;
	}

	public Level GetLevelProperties ()
	{
		return saves [currentSave].levels [selectedLevel];
	}

	public int GetCurrentSave ()
	{
		// Overwrites currentSave from savedProperties, so it needs LoadGeneralProperties first.
		currentSave = savedProperties.currentSave;
		return currentSave;
	}

	public void SetCurrentSave (int _currentSave)
	{
		
		// Switching slots flags only the general settings; the new slot's data is whatever saves
		// already holds at that index.
		if (currentSave != _currentSave) {
			requestGeneralSave = true;
			currentSave = _currentSave;
			savedProperties.currentSave = _currentSave;
		}
	}

	public bool GetCurrentControl ()
	{
		isSteeringWheel = savedProperties.isSteeringWheel;
		return isSteeringWheel;
	}

	public void SetCurrentControl (bool _isSteeringWheel)
	{
		// Compares with the isSteeringWheel field, which GetCurrentControl keeps in step with
		// savedProperties.
		if (isSteeringWheel != _isSteeringWheel) {
			requestGeneralSave = true;
			isSteeringWheel = _isSteeringWheel;
			savedProperties.isSteeringWheel = _isSteeringWheel;
		}
	}
	public void SetMusicVolume (float _musicVolume)
	{
		if (savedProperties.musicVolume != _musicVolume) {
			requestGeneralSave = true;

			savedProperties.musicVolume =_musicVolume;
		}
	}

	public void SetShowRate (bool _showRate)
	{
		if (savedProperties.showRate != _showRate) {
			requestGeneralSave = true;
			savedProperties.showRate = _showRate;
		}
	}

	public void SetFxVolume (float _fxVolume)
	{
		if (savedProperties.fxVolume != _fxVolume) {
			requestGeneralSave = true;
			savedProperties.fxVolume=_fxVolume;
		}
	}

	public void SetLanguage (int _language)
	{
		if (savedProperties.language != _language) {
			requestGeneralSave = true;
			savedProperties.language=_language;
		}
	}

	public int GetTotalStars ()
	{
		// Sums starsAchieved over the slot's levels; with levels at 3, 2 and 0 stars it returns 5.
		int total=0;
		for (int i=0; i<saves[currentSave].levels.Length;i++) {
			total = total + saves [currentSave].levels [i].starsAchieved;
		}
		return total;
	}

	public int GetTotalStars (int _currentSave)
	{
		int total=0;
		for (int i=0; i<saves[_currentSave].levels.Length;i++) {
			total = total + saves [_currentSave].levels [i].starsAchieved;
		}
		return total;
	}
	
	public int GetTotalStarsWorld1()
	{
		int total=0;
		// Sums only the first totalLevelsPerWorld levels; with 15 levels and a value of 15 this
		// covers them all.
		for (int i=0; i<totalLevelsPerWorld;i++) {
			total = total + saves [currentSave].levels [i].starsAchieved;
		}
		return total;
	}

	public int GetStarsAchievedPerLevel ()
	{
		return saves [currentSave].levels [selectedLevel].starsAchieved;
	}

	public int GetStarsAchievedPerLevel (int level)
	{
		return saves [currentSave].levels [level].starsAchieved;
	}

	public void SetStarsAchievedPerLevel (int _starsAchieved)
	{
		// Only raises the count, so a worse replay keeps the best: stored 2 and new 1 leaves 2,
		// while new 3 stores 3.
		if (saves [currentSave].levels [selectedLevel].starsAchieved < _starsAchieved) {
			requestGameSave = true;
			saves [currentSave].levels [selectedLevel].starsAchieved = _starsAchieved;
		}
	}

	public int GetFuel ()
	{

		return saves [currentSave].fuel;
	}

	public void SetFuel (int _fuel)
	{
		// The change check uses the unclamped value: with fuel at 5 and totalFuel 5, SetFuel(8)
		// still flags, stores 8, then clamps to 5; SetFuel(-2) stores 0.
		if (saves [currentSave].fuel != _fuel) {
			requestGameSave = true;
			saves [currentSave].fuel = _fuel;
			if (saves [currentSave].fuel > totalFuel) {
				saves [currentSave].fuel = totalFuel;
			}
			if (saves [currentSave].fuel < 0) {
				saves [currentSave].fuel = 0;
			}
		}
	}

	/// <summary>
	/// Clamps only at totalFuel: fuel 4 plus 3 with totalFuel 5 stores 5.
	/// </summary>
	public void AddFuel (int _fuel)
	{
		requestGameSave = true;
			saves [currentSave].fuel += _fuel;
			if (saves [currentSave].fuel > totalFuel) {
				saves [currentSave].fuel = totalFuel;
			}
	}

	public int GetCurrentLevel ()
	{
		// Also refreshes lastPlayabelLevel from the slot.
		lastPlayabelLevel = saves [currentSave].currentLevel;
		return lastPlayabelLevel;
	}

	public void SetCurrentLevel (int _currentLevel)
	{
		if (saves [currentSave].currentLevel != _currentLevel) {
			requestGameSave = true;
			lastPlayabelLevel = _currentLevel;
			saves [currentSave].currentLevel = _currentLevel;
		}
	}

	public int GetSelectedLevel ()
	{

		return selectedLevel;
	}

	public int GetCurrentCar ()
	{
		currentCar = saves [currentSave].currentCar;
		return currentCar;
	}

	/// <summary>
	/// Flags the game save and writes it through SaveGameStatus right away.
	/// </summary>
	public void SetCurrentCar (int _currentCar)
	{
		requestGameSave = true;
		currentCar = _currentCar;
		saves [currentSave].currentCar = _currentCar;
		SaveGameStatus ();
	}

	/// <summary>
	/// The car stored on the selected level's record, separate from the slot-wide currentCar.
	/// </summary>
	public int GetCurrentLevelCar ()
	{
		return saves [currentSave].levels [selectedLevel].currentCar;
	}

	/// <summary>
	/// Kept in memory only; no save flag is set.
	/// </summary>
	public void SetLastInterface (string _lastInterface)
	{
		lastInterface = _lastInterface;

	}

	public void SetLastPopUp (string _lastPopUp)
	{
		lastPopUp = _lastPopUp;
	}

	public void SetSelectedLevel (int _selectedLevel)
	{
		// Not persisted; LoadGameProperties resets it to the last reached level.
		selectedLevel = _selectedLevel;

	}
}
