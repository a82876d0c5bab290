/*
 * Switches the brake and reverse light objects on or off every frame from the level car's brake
 * and isReverse flags. The light objects are found by name at Start.
 */
using UnityEngine;

public class LightsOnCar : MonoBehaviour
{
	
	GameObject brakeOn,reverseOn;
	
	private Car car;
	
	void Start ()
	{
		car = Singleton<LevelManager>.Instance.carController;
		brakeOn = GameObject.Find("Stop");
		reverseOn = GameObject.Find("Marsalier").gameObject;
		
	}
	
	void Update()
	{
		ChangeLightsStatus ();
	}
	
	void ChangeLightsStatus ()
	{
		if (!car.brake)
			brakeOn.SetActive (false);
		else
		{
			brakeOn.SetActive (true);
	
		}
		
		if (!car.isReverse)
			reverseOn.SetActive (false);
		else
		{
			reverseOn.SetActive (true);
			
		}
	
	}
}
