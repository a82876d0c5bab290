/*
 * Turns the HUD_Life dial in proportion to the car's reported damage. InitalizareStart must run
 * first to find the dial, record its starting angle and subscribe to the car.
 */
using UnityEngine;

public class DamageManager
{
    private CarManager carManager;
    private Transform damageBar;
    internal int totalDamage;
    private int currentDamage;

    private float initalPosition;
    private float totalRotation = 180;

    public void InitalizareStart()
    {
        if (LevelManager.Instance.playerGo != null)
        {
            carManager = LevelManager.Instance.playerGo.GetComponent<CarManager>();
        }

        damageBar = GameObject.Find("HUD_Life").transform;

        initalPosition = damageBar.eulerAngles.z;
        // Without a player there is no car to read or follow.
        if (carManager != null)
        {
            totalDamage = carManager.totalDamage;
            carManager.onApplyDamage += CalculateDamage;
        }
    }

    private void CalculateDamage(int damage)
    {
        currentDamage = damage;
        CheckDamage();
    }

    private void CheckDamage()
    {
        // The damage value is a running total: with totalDamage 10 and damage 4, the dial turns 72
        // degrees back from its start, reaching 180 degrees at full damage.
        float localRotationEulerZ = initalPosition - currentDamage * (totalRotation / totalDamage);
        damageBar.eulerAngles = new Vector3(damageBar.eulerAngles.x, damageBar.eulerAngles.y, localRotationEulerZ);
    }
}
