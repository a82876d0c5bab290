/// <summary>
/// Player that moves from UserInput and raises an event on death.
/// </summary>
public interface IPlayer {
	event PlayerIsDead onPlayerIsDead;	
	
	void TriggerPlayerIsDeadEvent ();
	void Move (UserInput input);
}
