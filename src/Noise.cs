/*
 * Produces smooth random values in -1..1 by walking diagonally through Perlin noise from a random
 * start, advancing speed units per second.
 */
using System;
using System.Linq;
using UnityEngine;

class Noise
{
	Vector2 seed;
	float speed;

	public Noise(float speed)
	{
		this.seed = new Vector2(UnityEngine.Random.value, UnityEngine.Random.value);
		this.speed = speed;
	}
	
	public float Update()
	{
		seed += Vector2.one * speed * Time.deltaTime;

		float n = Mathf.PerlinNoise(seed.x, seed.y);

		// convert from 0..1 to -1..1
		return n * 2.0f - 1.0f;
	}
}
