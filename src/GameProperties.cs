/*
 * Serializable contents of one save slot: coin and star totals, reached level, tutorial flag,
 * chosen car, fuel, per-car camera values and the per-level records, all starting at these
 * defaults for a fresh game.
 */
using UnityEngine;


[System.Serializable]
public class GameProperties
{
	public int totalCoins = 0;
	public int totalStars=0;
	public int currentLevel;
	public bool showTutorial=true;
	public int currentCar=1;
	public int fuel=5;
	/// <summary>
	/// Has one entry, which GameStatus reads at index car number minus one.
	/// </summary>
	public CameraPropertiesSaves[] cameraPropertiesSaves={new CameraPropertiesSaves(10.25f,8,180,11.55f,4,0)};
	/// <summary>
	/// Fifteen levels, matching the level counts in GameStatus; the arguments are time, coins, name
	/// and car.
	/// </summary>
	public Level [] levels = {new Level   	(145, 800,  "Level1", 1), 
							  new Level   	( 80, 800,  "Level2", 1), 
							  new Level     ( 100, 800,  "Level3", 1), 
							  new Level     ( 120, 800,  "Level4", 1), 
							  new Level     ( 150, 800,  "Level5", 1), 
							  new Level     ( 180, 800,  "Level6", 1), 
							  new Level     ( 95, 800,  "Level7", 1), 
							  new Level     ( 110, 800,  "Level8", 1), 
							  new Level     ( 120, 800,  "Level9", 1), 
							  new Level     ( 120, 800,  "Level10", 1),
							  new Level     ( 150, 800,  "Level11", 1),
							  new Level     ( 150, 800,  "Level12", 1),
							  new Level     ( 120, 800,  "Level13", 1),
							  new Level     ( 140, 800,  "Level14", 1),
							  new Level     ( 140, 800,  "Level15", 1)
							 };
}
