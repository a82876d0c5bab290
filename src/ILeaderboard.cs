/*
 * Submits a long score and opens the leaderboard display for the player.
 */
using UnityEngine;

public interface ILeaderboard {
	void SubmitScore(long score);
	void ShowLeaderboard();
}
