/*
 * Chooses the slide set from the static slideShowNumber, which is set before this scene loads,
 * then starts the viewer.
 */
using UnityEngine;

public class SlideShowContents : MonoBehaviour {
	public static int slideShowNumber;

	[SerializeField] private Sprite[] aboutSlides;
	[SerializeField] private Sprite[] howToPlaySlides;

	private void Awake() {
		// Any value other than 1 or 2 leaves slides unchanged.
		switch(slideShowNumber){
			case 1:
				GetComponent<SlidesViewer>().slides = aboutSlides;
				break;
			case 2:
				GetComponent<SlidesViewer>().slides = howToPlaySlides;
				break;
		}

		GetComponent<SlidesViewer>().beginSlideShow();
	}
}
