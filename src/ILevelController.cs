/// <summary>
/// Drives a level through start, pause, completion, game completion and game over.
/// </summary>
public interface ILevelController {	
	void StartGame();
	void PauseGame();
	void LevelComplete();
	void GameComplete();
	void GameOver();
}
