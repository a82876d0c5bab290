/*
 * Shrinks a bar's horizontal scale from 1 as level time passes and by a fixed step on each car
 * hit. The remaining scale is reported through onApplyStars while the level is not running.
 */
using UnityEngine;

public class DamageBar : MonoBehaviour
{
    private float minusScaleTime;
    private float minusScaleDamage = 0.05f;
    private float totalScale;
    private CarManager carManager;
    private float levelTime;

    public delegate void ApplyStars(float calculateStars);
    public event ApplyStars onApplyStars;

    public void TriggerApplyStarsEvent(float calculateStars)
    {
        if (onApplyStars != null)
        {
            onApplyStars(calculateStars);
        }
    }

    private void Start()
    {
        totalScale = 1f;
        levelTime = LevelManager.Instance.timeLevel;
        // Time alone drains half the bar: with timeLevel 60 the rate is 1/120 per second, leaving
        // 0.5 after 60 seconds.
        minusScaleTime = 1f / (levelTime * 2f);

        if (LevelManager.Instance.playerGo != null)
        {
            carManager = LevelManager.Instance.playerGo.GetComponent<CarManager>();
            carManager.onApplyHit += CheckDamage;
        }
    }

    private void Update()
    {
        if (LevelManager.Instance.startGame)
        {
            CheckTime();

            gameObject.transform.localScale = new Vector3(totalScale, 1, 1);
            CheckStatusBar();

            if (totalScale < 0)
            {
                totalScale = 0;
            }
        }

        // Raised every frame while startGame is false, including before the level starts.
        if (!LevelManager.Instance.startGame)
        {
            TriggerApplyStarsEvent(totalScale);
        }
    }

    private void CheckStatusBar()
    {
        if (totalScale <= 0)
        {
        }
    }

    private void CheckTime()
    {
        totalScale -= minusScaleTime * Time.deltaTime;
    }

    /// <summary>
    /// Each hit removes 0.05.
    /// </summary>
    private void CheckDamage()
    {
        totalScale -= minusScaleDamage;
    }

}
