/*
 * Serializable record of one level's settings and the stars and coins earned on it.
 */
using UnityEngine;


[System.Serializable]
public class Level
{

	public float time;
	public string name;
	public int currentCar;
	public int starsAchieved;
	public int coinsAchieved;
	public int coins;

	public Level ()
	{
	}

	/// <summary>
	/// Only time, coins and name are required; car defaults to 1 and earned values to 0.
	/// </summary>
	public Level (float _time, int _coins, string _name, int _currentCar = 1, int _starsAchieved = 0, int _coinsAchieved = 0)
	{
		time = _time;
		coins = _coins;
		name = _name;
		currentCar = _currentCar;
		starsAchieved = _starsAchieved;
		coinsAchieved = _coinsAchieved;
	}
}
