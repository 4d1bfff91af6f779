/*
 * Decides who calls trumps, then loads the Game scene. GameController.TrumpCaller is read on
 * Start: -1 runs a random selection animation, and 1 (Computer) or 2 (Player) is handed to the
 * other side straight away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectTrumpCaller : MonoBehaviour {
	public Text display;
		
	private IEnumerator select() {
		float time = 0;
		
		// Time grows by 0.5 for every 0.1 s wait, so the loop runs 25 times in about 2.5 s. The
		// pick changes only during the first 11 iterations, and the remaining iterations keep
		// showing the final choice.
		while(time <= 12.0f) {
			if(time <= 5.0f) {
				Choose();
			}
			
			ShowChosen();
			
			time = time + 0.5f;
			yield return new WaitForSeconds(0.1f);
		}
		
		// The loop exits only with time at 12.5, so this always starts the game.
		if(time > 12.0f) {
			StartGame();
		}
	}
	
	private void Choose() {
		float chosen = Random.Range(0.0f,1.0f);
		
		if(chosen <= 0.5f) {
			GameController.TrumpCaller = 1;
		} else {
			GameController.TrumpCaller = 2;
		}
	}
	
	private void ShowChosen() {
		if(GameController.TrumpCaller == 1) {
			display.text = "Computer";
		} else if(GameController.TrumpCaller == 2) {
			display.text = "Player";
		}
	}
	
	private void TrumpCaller() {
		if(GameController.TrumpCaller == -1) {
			StopCoroutine(select());
			StartCoroutine(select());
		} else if(GameController.TrumpCaller == 1) {
			GameController.TrumpCaller = 2;
			ShowChosen();
			StartGame();
		} else if(GameController.TrumpCaller == 2) {
			GameController.TrumpCaller = 1;
			ShowChosen();
			StartGame();
		}
	}
	
	private void StartGame() {
		SceneManager.LoadScene("Game");
	}
	
	private void Start() {
		TrumpCaller();
	}
}
