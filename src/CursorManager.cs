/*
 * Switches the system cursor between a default and a hover texture, with the hotspot at the
 * texture's top-left corner.
 */
using UnityEngine;

public class CursorManager : MonoBehaviour, ICursor
{
	public Texture2D defaultCursor, hoverCursor;
	
	/// <summary>
	/// These flags stop SetCursor from being called again while that cursor is already shown.
	/// </summary>
	private bool hoverCursorActive, defaultCursorActive;
	
	void Start()
	{
		SetDefaultCursor();
	}
	
	public void SetDefaultCursor()
	{
		if(!defaultCursorActive)
		{
			Cursor.SetCursor(defaultCursor, Vector2.zero, CursorMode.Auto);
			defaultCursorActive = true;
			hoverCursorActive = false;	
		}
	}
	
	public void SetHoverCursor()
	{
		if(!hoverCursorActive)
		{
			Cursor.SetCursor(hoverCursor, Vector2.zero, CursorMode.Auto);
			hoverCursorActive = true;
			defaultCursorActive = false;
		}
	}
}
