/*
 * Four direction flags, one per arrow, passed into Car.Move.
 */
using UnityEngine;

public class UserInput  {
	public bool up; 
	public bool down;
	public bool left;
	public bool right;
}
