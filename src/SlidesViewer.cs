/*
 * Pages through slides, starting at index 0. Stepping past either end loads the Menu scene
 * instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SlidesViewer : MonoBehaviour {
	private int slideNumber;

	[SerializeField] private GameObject nextButton;
	[SerializeField] private GameObject previousButton;

	[HideInInspector] public Sprite[] slides;

	public void beginSlideShow() {
		showSlide();
	}

	public void Next() {
		if(slideNumber == slides.Length - 1) {
			SceneManager.LoadScene("Menu");
		} else {
			slideNumber = slideNumber + 1;
			showSlide();
		}
	}

	public void Previous() {
		if(slideNumber == 0){
			SceneManager.LoadScene("Menu");
		} else {
			slideNumber--;
			showSlide();
		}
	}

	/// <summary>
	/// Labels are reset first, then the end buttons are relabelled. With a single slide, only Next
	/// reads Menu, although Previous still returns to the menu.
	/// </summary>
	public void showSlide() {
		GetComponent<Image>().sprite = slides[slideNumber];

		nextButton.GetComponentInChildren<Text>().text = "Next";
		previousButton.GetComponentInChildren<Text>().text = "Previous";

		if(slideNumber == slides.Length - 1) {
			nextButton.GetComponentInChildren<Text>().text = "Menu";
		} else if(slideNumber == 0) {
			previousButton.GetComponentInChildren<Text>().text = "Menu";
		}
    }
}
