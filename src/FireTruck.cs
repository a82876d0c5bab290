/*
 * Adds a firefighting ending to a Car. When the level's parking check completes with fire, water
 * particles run while the flames fade, and an animation-complete event is raised once. Without
 * fire, the event is raised after two seconds. Start finds the WATER and FOC objects, silences the
 * water emitters, sets the starting flame rates and subscribes to parking completion. Update
 * lowers each flame's emission a little every frame until a rate drops below zero, which ends the
 * fade and stops the water.
 */
using UnityEngine;

public class FireTruck : Car
{
	#region Event declaration
	public delegate void AnimationComplete();
	public event AnimationComplete onAnimationComplete;
	#endregion

	#region Event Actions
	void TriggerAnimationCompleteEvent()
	{
		if (onAnimationComplete != null)
		{
			onAnimationComplete();
		}
	}
    #endregion
    #region Variables
	private GameObject animationWaterHolder, animationFireHolder;
	private ParticleEmitter[] waterAnimations = new ParticleEmitter[2];
	private ParticleSystem[] fireAnimations = new ParticleSystem[3];
	/// <summary>
	/// Index 0 is never read; loops start at 1 to match children named Water1, Fire1 and so on.
	/// </summary>
	private int[] maxValueWater = new int[]{0,60,10};
	private int[] minValueWater = new int[]{0,60,10};
	private int[] maxValueFire = new int[]{0,5,5};
	private float rateEmission = 0.025f;
	
	private bool beginFireAnimation;
	private bool wasTriggerd;
    #endregion
    public override void Start()
    {
        base.Start();
        animationWaterHolder = GameObject.Find("WATER");
        
        // Only indices from 1 up are filled, giving one water emitter and two fire systems.
        for (int i = 1; i < waterAnimations.Length; i++)
        {
            waterAnimations[i] = animationWaterHolder.transform.FindChild("Water" + i).GetComponent<ParticleEmitter>();
            waterAnimations[i].maxEmission = 0;
            waterAnimations[i].minEmission = 0;
            
        }
        animationFireHolder = GameObject.Find("FOC");
        for (int i = 1; i < fireAnimations.Length; i++)
        {
            fireAnimations[i] = animationFireHolder.transform.FindChild("Fire" + i).GetComponent<ParticleSystem>();
            fireAnimations[i].emissionRate = maxValueFire[i];
            
        }

        Singleton<LevelManager>.Instance.checkParking.onParkingComplete += HandleonParkingComplete;
    }

    void HandleonParkingComplete(bool hasFire)
    {
        // Cleared so that each parking completion can raise the event again.
        wasTriggerd = false;
        if (hasFire)
        {
            for (int i = 1; i < waterAnimations.Length; i++)
            {
                waterAnimations[i].maxEmission = maxValueWater[i];
                waterAnimations[i].minEmission = minValueWater[i];
            }

            beginFireAnimation = true;
        }
        else
        {
            // Invoke calls Trigger by name after two seconds.
            Invoke("Trigger", 2f);
        }
    }

    void Trigger()
    {
        TriggerAnimationCompleteEvent();
    }
    public override void Update()
    {
        base.Update();
        if (beginFireAnimation)
        {
            for (int i = 1; i < fireAnimations.Length; i++)
            {
                // At 0.025 per frame, a starting rate of 5 goes negative after just over 200
                // frames.
                fireAnimations[i].emissionRate -= rateEmission;
                if (fireAnimations[i].emissionRate < 0)
                {
                    // Clearing the flag stops decrements from the next frame on, but the rest of
                    // this loop still runs. wasTriggerd keeps the event to a single call.
                    beginFireAnimation = false;
                    if (!wasTriggerd)
                    {
                        
                        TriggerAnimationCompleteEvent();
                        wasTriggerd = true;
                    }
                    fireAnimations[i].emissionRate = 0;
                    
                    for (int r = 1; r < waterAnimations.Length; r++)
                    {
                        waterAnimations[r].maxEmission = 0;
                        waterAnimations[r].minEmission = 0;
                    }
                }
                
             }
        }
    }
    
    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
