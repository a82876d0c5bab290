using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Writes messages to the log and, while printToScreen is set, keeps the latest ones to draw on
/// screen.
/// </summary>
public class DebugMessages : MonoBehaviour {

	public static bool printToScreen;

	private const int maxLines = 20;
	private static List<string> lines = new List<string> ();

	public static void Write ( string message )
	{
		Debug.Log ( message );
		if ( printToScreen ) {
			lines.Add ( message );
			if ( lines.Count > maxLines ) {
				lines.RemoveAt ( 0 );
			}
		}
	}

	void OnGUI ()
	{
		if ( !printToScreen ) {
			return;
		}
		for ( int i = 0; i < lines.Count; i++ ) {
			GUI.Label ( new Rect ( 10, 10 + i * 20, Screen.width - 20, 20 ), lines [i] );
		}
	}
}
