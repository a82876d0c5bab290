/*
 * Moves its GameObject by a fixed 0.04 units per call in local space for each held direction.
 * Opposite directions cancel and diagonals combine. It also exposes a player-dead event.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour,IPlayer
{
	
	private float speed = 0.04f;
	
	#region Event Declaration
    public event PlayerIsDead onPlayerIsDead;
	#endregion
	
	public void TriggerPlayerIsDeadEvent()
	{
		if (onPlayerIsDead != null)
		{
			onPlayerIsDead();
		}
	}
	
	public void Move(UserInput input)
	{
		if (input.up)
		{
			gameObject.transform.Translate(Vector3.up * speed);
		}
		
		if (input.down)
		{
			gameObject.transform.Translate(Vector3.down *speed);
		}
		
		if (input.left)
		{
			gameObject.transform.Translate(Vector3.left * speed);
		}
		
		if (input.right)
		{
			gameObject.transform.Translate(Vector3.right * speed);
		}
	}
}
