/*
 * Turns keyboard, mouse and touch input into button and screen events that other code can
 * subscribe to. Each frame, Update raises the back event on Escape. When a camera has been set
 * through SetCamera, it also casts rays from that camera into the Buttons layer to find the button
 * under each touch or under the mouse. On the touch path it keeps the buttons hit in the previous
 * frame and in this one, so a button that stops being touched gets a button-up event even without
 * an Ended phase.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputManager : MonoBehaviour, IInput
{
		
		public event ButtonDown onButtonDown;
		public event ButtonUp onButtonUp;
		public event ButtonHover onButtonHover;
		public event ScreenTouch onScreenTouch;
		public event ButtonPressed onButtonPressed;
		public event BackButtonPressed onBackButtonPressed;
		public event ScreenTouchEnded onScreenTouchEnded;
		public event ScreenTouchMoved onScreenMoved;
		
		private RaycastHit hit;
		private Ray ray;		
		private Touch touch;	
		/// <summary>
		/// The buttons hit in the previous touch frame and in the current one; comparing them finds
		/// the buttons a finger has left.
		/// </summary>
		private GameObject[] touchesOld;
		private List<GameObject> touchList = new List<GameObject>();
		
		/// <summary>
		/// Public and also set by SetCamera. While it is null or destroyed, Update does nothing
		/// beyond the Escape check.
		/// </summary>
		public Camera activeCamera;
	
		public void TriggerBackButtonPressedEvent ()
		{
				if (onBackButtonPressed != null)
						onBackButtonPressed ();
		}

		public void TriggerButtonPressedEvent (GameObject button, Vector2 position)
		{
				
				if (onButtonPressed != null) 
						onButtonPressed (button, position);
				
	}

		public void TriggerButtonDownEvent (GameObject button)
		{
				if (onButtonDown != null)
						onButtonDown (button);
		}

		public void TriggerButtonUpEvent (GameObject button)
		{
				if (onButtonUp != null)
						onButtonUp (button);
		}	
		
		public void TriggerButtonHoverEvent (GameObject button)
		{
				if (onButtonHover != null)
						onButtonHover (button);
		}

		public void TriggerScreenTouchEvent (Vector2 position)
		{
				if (onScreenTouch != null)
						onScreenTouch (position);
		}
		
		public void TriggerScreenTouchEndedEvent (Vector2 position)
		{
				if (onScreenTouchEnded != null)
						onScreenTouchEnded (position);
		}	
		public void TriggerScreenMovedEvent (Vector2 position, GameObject button)
		{
				if (onScreenMoved != null)
						onScreenMoved (position,button);
		}
		
		
		public void SetCamera (Camera currentCamera)
		{
				activeCamera = currentCamera;
		}
		
		void Update ()
		{
				if (Input.GetKeyDown (KeyCode.Escape)) {
						TriggerBackButtonPressedEvent ();
				}
				
		if (activeCamera) {
			
				// IsMobile picks either the touch path or the mouse path, so only one of them runs
				// in a given frame.
				if (GeneralFunctions.IsMobile ()==true) {
				
						if (Input.touchCount > 0) {
							
								//store old touches in one array
								touchesOld = new GameObject[touchList.Count];
								touchList.CopyTo (touchesOld);
								// The current list becomes the previous frame's list before it is
								// refilled below.
								touchList.Clear ();
						
						
								// Every touch raises the screen event in each frame it exists,
								// including its Ended frame. A button hit by two touches is added
								// twice, which the later Contains check handles the same way.
								for (int i = 0; i<Input.touchCount; i++) {
										//It's a touch
										touch = Input.GetTouch (i);
								
										//trigger screen event					
										TriggerScreenTouchEvent (touch.position);
								
										//check if touch exited the screen
										if (touch.phase == TouchPhase.Ended) {
												//its a screen touch ended event				
												TriggerScreenTouchEndedEvent(touch.position);								
										}
											//cast a ray where is touched							
										ray = activeCamera.ScreenPointToRay (Input.GetTouch (i).position);
										
											//check if touch hit something
										if (Physics.Raycast (ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer ("Buttons"))) {											

												//add hitted object to the temporary list													
												touchList.Add(hit.collider.gameObject);			
							
												if (touch.phase == TouchPhase.Began) {											
														TriggerButtonDownEvent (hit.collider.gameObject);
												}

												if (touch.phase == TouchPhase.Ended) {
														TriggerButtonUpEvent (hit.collider.gameObject);
														print("BUTTON UP "+hit.collider.gameObject);
													}	
												if (touch.phase == TouchPhase.Moved) {
														TriggerScreenMovedEvent (touch.position,hit.collider.gameObject);
													}
													
													
												// The Moved and Stationary phases, and also
												// Canceled, count as pressed; Began and Ended are
												// reported only as down and up.
												if (touch.phase != TouchPhase.Began && touch.phase != TouchPhase.Ended) {
														TriggerButtonPressedEvent (hit.collider.gameObject, touch.position);
												}
												
												// Hover fires for every touch over a button,
												// whatever its phase.
												TriggerButtonHoverEvent (hit.collider.gameObject);
												
										}
								}
					
								//trigger button up
								foreach (GameObject gObject in touchesOld) {											
										// A button in the previous list that no touch hits now
										// gets button up. A touch that ended over a button has
										// already raised up above and still put the button in the
										// list, so if another touch is down on the next frame,
										// that button gets a second up here.
										if (!touchList.Contains (gObject)) {
												print("BUTTON UP 22222 ");
												TriggerButtonUpEvent (gObject);
										}
								}
						
						} else {
							
						
								
								//if there is no touch destroy the old touches list								
								touchesOld = new GameObject[0];
								// With no touches, both lists are emptied without raising button
								// up for the buttons still listed.
								touchList.Clear ();
						}
						
				} else {
					//PC				
						
						//destroy old touches list	
						touchesOld = new GameObject[0];
						// The mouse path keeps no lists, so no up event is raised for a button the
						// pointer leaves while Fire1 is held.
						touchList.Clear ();
						
						
						//its a touch
						ray = activeCamera.ScreenPointToRay (Input.mousePosition);
						
						// The screen event fires on every frame Fire1 is held, not only on the
						// press.
						if (Input.GetButton("Fire1")){ 
							TriggerScreenTouchEvent (Input.mousePosition);
							
						
						}
						if (Input.GetButtonUp("Fire1")){ 
							
							TriggerScreenTouchEndedEvent(Input.mousePosition);
							
						}
						if (Physics.Raycast (ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer ("Buttons"))) {
								if (Input.GetButton("Fire1")){ 
										TriggerButtonPressedEvent (hit.collider.gameObject, Input.mousePosition);
								}
								
       							// Down and up come from Fire1's changes in this frame, so a press
       							// that starts off a button and is released over one raises up
       							// without a down.
       							if (Input.GetButtonDown("Fire1")){
            							     TriggerButtonDownEvent (hit.collider.gameObject);
       							}
									
       							
       							if(Input.GetButtonUp("Fire1")){ 
            							TriggerButtonUpEvent(hit.collider.gameObject);
       							}
									// Hover fires whenever the pointer is over a button, whether
									// Fire1 is held or not.
									TriggerButtonHoverEvent (hit.collider.gameObject);
									
						}
						
									
				}
		}

		}
		
		
	}
