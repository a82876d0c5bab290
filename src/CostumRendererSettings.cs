/*
 * Each frame, copies its inspector-set fog, ambient light, skybox, halo and flare values into
 * Unity's global RenderSettings. Edits made while playing therefore show at once, and any other
 * script's changes to those settings are overwritten on the next Update. The integer fogStart is
 * widened to float for fogStartDistance.
 */
using System;
using UnityEngine;

public class CostumRendererSettings : MonoBehaviour {
	
	public Boolean fog;
	public Color fogColor;
	public FogMode fogMode;
	public float fogDensity;
	public int fogStart;
	public float fogEnd;

	public Color ambientLight;
	public Material skyboxMaterial;
	
	
	public float haloStrength;
	public float flareStrength;
	public float flareStrengthSpeed;
	
	// Update is called once per frame
	void Update () {
		RenderSettings.fog = fog;
		RenderSettings.fogColor = fogColor;
		RenderSettings.fogMode = fogMode;
		RenderSettings.fogDensity = fogDensity;
		RenderSettings.fogStartDistance = fogStart;
		RenderSettings.fogEndDistance = fogEnd;

		RenderSettings.ambientLight = ambientLight;
		RenderSettings.skybox = skyboxMaterial;
		
		RenderSettings.haloStrength = haloStrength;
		RenderSettings.flareStrength = flareStrength;
		RenderSettings.flareFadeSpeed = flareStrengthSpeed;
	}
}
