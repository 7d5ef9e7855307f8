using UnityEngine;

/// <summary>
/// Sums the saved stage high scores into "game high", which scoreKeeper reads on the next level.
/// </summary>
public class scoreSaver : MonoBehaviour {
	public int levels = 16;
	public int gameHigh;

	public void loadScores(){
		gameHigh = 0;
		for(int i = 1; i <= levels; i++){
			gameHigh += PlayerPrefs.GetInt("pointscore" + i);
		}
		PlayerPrefs.SetInt("game high", gameHigh);
	}
}
