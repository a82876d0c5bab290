/*
 * Switches the pointer between its default look and its hover look.
 */
using UnityEngine;

public interface ICursor {	
	void SetDefaultCursor();
	void SetHoverCursor();
}
