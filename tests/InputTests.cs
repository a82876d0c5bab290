/*
 * Checks the order in which the game's input manager raises hover, pressed, down, up and back
 * events for a test button, under the mouse and under touches. It also checks how a hovered button
 * swaps its sprite and scale, and how the cursor manager sets cursors. Each test boots to the
 * title screen and adds the button, and every event is recorded as text in events, so each assert
 * compares a whole sequence.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class InputTests : GameTest
{
	readonly List<string> events = new List<string> ();
	/// <summary>
	/// Screen points of the button and of (5, -4). Both are found through the GUI camera, so the
	/// mouse and the touches land on those world positions.
	/// </summary>
	Vector3 onButton, offButton;

	// Boots to the title screen and adds a button at (5, 3), clear of the title's buttons.
	GameObject BootWithButton ()
	{
		Assert.True (GameContent.Boot ());
		GameObject button = GameContent.Button (new GameObject ("Panel"), "TestButton", 5, 3);
		onButton = CameraManager.guiCamera.WorldToScreenPoint (button.transform.position);
		offButton = CameraManager.guiCamera.WorldToScreenPoint (new Vector3 (5, -4, 0));
		IInput input = GameManager.Instance.GetInputManager ();
		input.onButtonDown += b => events.Add ("down " + b.name);
		input.onButtonPressed += (b, p) => events.Add ("pressed " + b.name);
		input.onButtonUp += b => events.Add ("up " + b.name);
		input.onButtonHover += b => events.Add ("hover " + b.name);
		input.onBackButtonPressed += () => events.Add ("back");
		return button;
	}

	[Fact]
	public void TheMouseOverAButtonGivesHoverDownPressedAndUpAndEscapeGivesBack ()
	{
		BootWithButton ();
		// A collider on another layer in front does not hide the button.
		GameContent.Child (new GameObject ("Wall"), "Glass", 5, 3).AddComponent<BoxCollider> ().center = new Vector3 (0, 0, -5);
		// The mouse is held on the button for two frames, then released and moved off. Every frame
		// adds its own events to the list.
		EngineHost.SetMouse (onButton);
		Step ();
		EngineHost.SetMouseButton (true);
		Step (2);
		EngineHost.SetMouseButton (false);
		Step ();
		EngineHost.SetMouse (offButton);
		Step ();
		GameContent.PressBack ();
		Assert.Equal (new[] { "hover TestButton", "pressed TestButton", "down TestButton", "hover TestButton", "pressed TestButton",
			"hover TestButton", "up TestButton", "hover TestButton", "back" }, events);
	}

	[Fact]
	public void TouchesGiveDownPressedAndUpAndAFingerSlidingOffGivesUp ()
	{
		BootWithButton ();
		// The touch sequences below run with the platform set to Android.
		EngineHost.SetPlatform (RuntimePlatform.Android);
		EngineHost.SetTouches (new Touch (onButton, TouchPhase.Began));
		Step (2);
		EngineHost.SetTouches (new Touch (onButton, TouchPhase.Ended));
		Step (2);
		Assert.Equal (new[] { "down TestButton", "hover TestButton", "pressed TestButton", "hover TestButton", "up TestButton", "hover TestButton" }, events);

		events.Clear ();
		EngineHost.SetTouches (new Touch (onButton, TouchPhase.Began));
		Step ();
		// Sliding off the button ends the press. The expected list ends with up and has no pressed
		// after it.
		EngineHost.SetTouches (new Touch (offButton, TouchPhase.Moved));
		Step (2);
		Assert.Equal (new[] { "down TestButton", "hover TestButton", "up TestButton" }, events);
	}

	[Fact]
	public void AHoveredButtonSwapsSpriteAndScaleAndTheCursorManagerSwitchesCursors ()
	{
		GameObject button = BootWithButton ();
		Sprite normal = new Sprite (), hover = new Sprite ();
		SpriteRenderer look = button.AddComponent<SpriteRenderer> ();
		look.sprite = normal;
		ChangeSpriteButtonStates states = button.AddComponent<ChangeSpriteButtonStates> ();
		states.normalTexture = normal;
		states.hoverTexture = hover;
		// Both swaps are on. A hover should give the hover sprite and a local scale of 1.2 on
		// every axis, and leaving should give back the normal sprite and a scale of one.
		states.sprite = states.scale = true;
		states.scaleValue = 1.2f;
		EngineHost.SetMouse (onButton);
		Step ();
		Assert.Same (hover, look.sprite);
		Assert.Equal (new Vector3 (1.2f, 1.2f, 1.2f), button.transform.localScale);
		EngineHost.SetMouse (offButton);
		Step ();
		Assert.Same (normal, look.sprite);
		Assert.Equal (Vector3.one, button.transform.localScale);
		// A panel hidden and shown again: the button still reacts to hover.
		button.SetActive (false);
		button.SetActive (true);
		EngineHost.SetMouse (onButton);
		Step ();
		Assert.Same (hover, look.sprite);

		// The component is added after boot. The step gives it a frame before its default cursor
		// is read back from EngineHost.CursorTexture.
		CursorManager cursors = new GameObject ("Cursor").AddComponent<CursorManager> ();
		cursors.defaultCursor = new Texture2D ();
		cursors.hoverCursor = new Texture2D ();
		Step ();
		Assert.Same (cursors.defaultCursor, EngineHost.CursorTexture);
		cursors.SetHoverCursor ();
		Assert.Same (cursors.hoverCursor, EngineHost.CursorTexture);
		cursors.SetDefaultCursor ();
		Assert.Same (cursors.defaultCursor, EngineHost.CursorTexture);
	}
}
