/*
 * A car whose snow particle emission follows its speed: Start finds emitters Snow1 to Snow4 and
 * sets them to zero, then each Move rescales them.
 */
using UnityEngine;

public class SnowTruck : Car
{

	private ParticleSystem[] snowAnimations = new ParticleSystem[5];
	private GameObject animationHolder;
	private bool startAnimation;
	private int[] maxValue = new int[5]{0,20,200,72,150};

	public override void Start ()
	{
		base.Start ();
		animationHolder = GameObject.Find ("Snow Particle");
		for (int i=1; i<snowAnimations.Length; i++) {
			snowAnimations [i] = animationHolder.transform.FindChild ("Snow" + i).GetComponent<ParticleSystem> ();
			snowAnimations [i].emissionRate = 0;
		}
		startAnimation = true;
	}

	public override void Move (UserInput input)
	{
		base.Move (input);

		if (startAnimation) {
			for (int i=1; i<snowAnimations.Length; i++) {
				// Scales linearly with speed: at half of maxSpeed, Snow2 gets 0.5 × 200 = 100. Any
				// negative acceleration turns emission off.
				snowAnimations [i].emissionRate = (currentSpeed / maxSpeed) * maxValue [i];
				if (accelerationPercent < 0) {
					snowAnimations [i].emissionRate = 0;
				}
			}
		}
	}
}
