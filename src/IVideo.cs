/// <summary>
/// Shows and destroys a video and raises an event when it finishes.
/// </summary>
public interface IVideo {
	event VideoComplete onVideoComplete;

	void TriggerVideoCompleteEvent();
	void ShowVideo();
	void DestroyVideo();
}
