/*
 * Tracks damage and failure for the player's vehicle and broadcasts them through events. Each
 * collision with an object on the DamageObjects or Bot layer raises the hit event and adds one
 * damage point. Every frame the current damage is broadcast. Level failed is raised when damage
 * reaches totalDamage, or when the trailer turns more than 90 degrees away from the truck. isDead
 * latches after the first failure, so neither check fires again.
 */
using UnityEngine;

public class CarManager : MonoBehaviour
{
    #region Variables
    private int damage;
    private bool hitColliders;
    private int hitCar;
    /// <summary>
    /// One point is counted per qualifying collision, so by default the 20th hit fails the level.
    /// </summary>
    internal int totalDamage = 20;
    internal GameObject watchPoint;
    private GameObject player, trailerPlayer;
    private bool truckHasTrailer;

    private bool isDead;

    private GameStatus gameStatus;
    #endregion
	#region Event declaration
    public delegate void ApplyDamage(int damage);
    public event ApplyDamage onApplyDamage;
    
    public delegate void ApplyHit();
	public event ApplyHit onApplyHit;

    public delegate void ApplyIceCollision();
    public event ApplyIceCollision onApplyIceCollision;
	
   	public delegate void GameComplete();
	public event GameComplete onGameComplete;
	
    public delegate void LevelFailed();
    public event LevelFailed onLevelFailed;
	#endregion

	#region Events action
	void TriggerApplyDamageEvent(int damage)
	{
		if (onApplyDamage != null)
		{
			onApplyDamage(damage);
		}
	}

	public void TriggerApplyHitEvent()
	{
		if (onApplyHit != null)
		{
			onApplyHit();
		}
	}

    void TriggerApplyIceCollisionEvent()
    {
        if (onApplyIceCollision != null)
        {
            onApplyIceCollision();
        }
    }
	
	public  void TriggerGameCompleteEvent()
	{
		if (onGameComplete != null)
		{
			onGameComplete();
		}
	}
	
	public void TriggerLevelFailedEvent()
	{
		if (onLevelFailed != null)
		{
			onLevelFailed();
		}
	}

	#endregion
    #region Functii

    void Start()
    {
        
        watchPoint = GameObject.Find("WatchPoint");
        damage = 0;
        isDead = false;
        gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
        player = Singleton<LevelManager>.Instance.playerGo;
        trailerPlayer = Singleton<LevelManager>.Instance.trailerPlayer;
        // The player and trailer references are read once here, so the level manager must already
        // hold them.
        truckHasTrailer = Singleton<LevelManager>.Instance.truckHasTrailer;
    }
    void Update()
    {
        CheckCollisions();
        CheckAngle();
    }

    void CheckAngle()
    {
        if (!isDead)
        {
            if (truckHasTrailer)
            {
                // DeltaAngle gives the shortest signed difference in −180..180, so headings of 350
                // and 10 differ by 20, not 340.
                if (Mathf.Abs(Mathf.DeltaAngle(player.transform.eulerAngles.y, trailerPlayer.transform.eulerAngles.y)) > 90)
                {
                    TriggerLevelFailedEvent();
                    isDead = true;
                }
            }
        }
    }

    void CheckCollisions()
    {
        
        if (!isDead)
        {

            // Damage is still broadcast on the frame that triggers failure, then no longer.
            if (damage >= totalDamage)
            {
                TriggerLevelFailedEvent();
                print("I`m Dead");
                isDead = true;
            }
            TriggerApplyDamageEvent(damage);
        }
    }
    public void OnCollisionEnter(Collision other)
    {
        
        
        
        
        // The non-short-circuit | evaluates both layer tests; a match on either layer counts.
        if ((other.gameObject.layer == LayerMask.NameToLayer("DamageObjects")) 
            | (other.gameObject.layer == LayerMask.NameToLayer("Bot")))
        {
            TriggerApplyHitEvent();
            damage++;
        }
    }
    #endregion
}
