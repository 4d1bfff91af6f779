/*
 * Shows how many rounds have been played and the latest score. The score comes from a static
 * dictionary that persists across scene loads and is filled by addScore.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoreCardManager : MonoBehaviour {
	public static SortedDictionary<int,int> playerOneScores = new SortedDictionary<int,int>();

	[SerializeField] private Text displayText;

	public static void addScore(int score) {
		// Keys run 1, 2, 3…, so key Count always holds the most recent score.
		playerOneScores.Add(playerOneScores.Count + 1, score);
	}

	private void Start() {
		string text;

		int playerCScore;
		int playerPScore;

		if(playerOneScores.Count > 0) {
			// The stored value is the computer's score, and the player's score is its negation. A
			// latest entry of 3 shows Computer 3 and You -3.
			playerCScore = playerOneScores[playerOneScores.Count];
			playerPScore = -playerCScore;
		} else {
			playerCScore = 0;
			playerPScore = 0;
		}

		text = "Number Of Rounds Played: " + playerOneScores.Count;

		text += "\n"; text += "\n";

		text += "Your Score: " + playerPScore;

		text += "\n"; text += "\n";

		text += "Computer's Score: " + playerCScore;

		displayText.text = text;
	}

	private void Update() {
	}
}
