using UnityEngine;

/// <summary>
/// Holds the cargo objects mounted on a truck or trailer; a cargo shows when its name matches
/// one of the cargo names of the parking spot.
/// </summary>
public class UpgradesPrefabManager : MonoBehaviour {

	public GameObject[] cargoItmes = new GameObject[0];

	public bool HasCargoOnCurrentUpgrade ()
	{
		return cargoItmes.Length > 0;
	}

	public void DisableAllCargos ()
	{
		for ( int i = 0; i < cargoItmes.Length; i++ ) {
			cargoItmes [i].SetActive ( false );
		}
	}

	public void EnableCargoOnCar ( string[] names )
	{
		for ( int i = 0; i < cargoItmes.Length; i++ ) {
			if ( System.Array.IndexOf ( names, cargoItmes [i].name ) >= 0 ) {
				cargoItmes [i].SetActive ( true );
			}
		}
	}
}
