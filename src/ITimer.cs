/// <summary>
/// Timer that counts up or down, starts from a given time, pauses, resumes, stops and formats
/// seconds as text.
/// </summary>
public interface ITimer {
	void SetPositiveOrNegativeCounter (bool positive = true);
	void UpdateTime(float value);
	void ResetTimer();
	void StartTimer(float currentTime);
	void PauseTimer();
	void ResumeTimer();
	void StopTimer();
	float GetFloatTime();
	string GetFormatedTime (float timeInSeconds = -1);
}
