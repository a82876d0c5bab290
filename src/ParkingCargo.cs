/*
 * Holds a set of cargo objects that start hidden and can be shown, hidden or listed by name.
 */
using UnityEngine;

public class ParkingCargo : MonoBehaviour
{
	public GameObject[] cargo;
	public bool pickUpCargo, hasFire, hasCargo;
	void Start ()
	{
		DisableObjects ();
	}

	public void EnableObjects()
	{
		for (int i = 0; i < cargo.Length; i++) {
			cargo[i].SetActive(true);
		}
	}
	
	public void DisableObjects()
	{
		for (int i = 0; i < cargo.Length; i++) {
			cargo[i].SetActive(false);

		}
	}

	public string[] GetCargoName()
	{
		// Names follow the cargo array order, one per slot.
		string[] intermediaryName = new string[cargo.Length];
		
		for (int i = 0; i < cargo.Length; i++) {
			intermediaryName[i] = cargo[i].name;
		}
		return intermediaryName;
	
	}
}
