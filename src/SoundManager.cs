/*
 * Plays sound effects and shows an on/off icon. The static soundStatus keeps the setting across
 * scenes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour {
	public static bool soundStatus = true;

	[SerializeField] private AudioClip[] soundFiles;
	[SerializeField] private Sprite[] icons;

	[SerializeField] private GameObject statusImage;
	
	private AudioSource audioSource;

	private void Awake() {
		audioSource = GetComponent<AudioSource>();

		showIcon();
	}

	public void Play(int index){
		if(soundStatus == true){
			// Nothing plays while sound is off.
			audioSource.PlayOneShot(soundFiles[index], 1.0f);
		}
	}
	
	public void showIcon() {
		if(soundStatus == true) {
			// icons[0] is the on icon, and icons[1] is the off icon.
			statusImage.GetComponent<Image>().sprite = icons[0];
		} else {
			statusImage.GetComponent<Image>().sprite = icons[1];
		}
	}
	
	public void changeStatus() {
		soundStatus = !soundStatus;
		showIcon();
	}
}
