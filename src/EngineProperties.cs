/*
 * Serializable tuning values for a car's engine, steering, speed and braking, plus two sound
 * names.
 */
using UnityEngine;

[System.Serializable]
public class EngineProperties
{
	public float enginePower = 40f;
	public float maxSteerAngle = 28f;
	public float accelerationSpeed = 0.0025f;
	public float steerSpeed = 0.14f;
	public float maxSpeed=10;
	public float brakePower=20;
	public SoundNames engineSound;
    public SoundNames ambulance;
}
