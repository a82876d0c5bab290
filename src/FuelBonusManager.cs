/*
 * Polls once a second, starting immediately, and turns elapsed time reported by ReplayBonusManager
 * into fuel.
 */
using UnityEngine;

public class FuelBonusManager : MonoBehaviour
{
	private int nrOfFuels;

	void Start()
	{
		InvokeRepeating("CheckTime", 0, 1);
	}	
	
	private void CheckTime()
	{
		nrOfFuels = ReplayBonusManager.HasTimePassed(20, ReplayBonusManager.saveNameFuel);	
		// Fuel is granted only on a positive count; the whole count is added and then announced
		// with TriggerApplyFuelEvent.
		if(nrOfFuels > 0)
		{
			ReplayBonusManager.SaveTime(ReplayBonusManager.saveNameFuel);
			GameManager.Instance.GetGameStatus().AddFuel(nrOfFuels);
			GameManager.Instance.GetGameStatus().TriggerApplyFuelEvent();
		}
	}
}
