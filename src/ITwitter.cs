/// <summary>
/// Posts a message with a link and follows a user by name.
/// </summary>
public interface ITwitter {
	void PostMessage (string description, string link);
	void FollowUser (string userName);
}
