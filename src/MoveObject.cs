/*
 * Moves and rotates a Transform frame by frame through coroutines that a caller must run, for
 * example with StartCoroutine. The shorter Translation overloads start from the current position
 * and pass an absolute target or an offset to the full overload. Each loop advances t by rate per
 * frame until it passes 1.
 */
using System.Collections;
using UnityEngine;

public class MoveObject : MonoBehaviour{
	public enum MoveType{
		Time,
		Speed
	}

	public static MoveObject use = null;	//Only used if you will use a lot of move objects

	private void Awake(){
		// A later instance only logs a warning, so use keeps pointing at the first one.
		if (use){
			Debug.LogWarning("Only one instance of the MoveObject script in a scene is allowed");
			return;
		}
		use = this;
	}

	public IEnumerator TranslateTo(Transform thisTransform, Vector3 endPos, float value, MoveObject.MoveType moveType){
		yield return Translation(thisTransform, thisTransform.position, endPos, value, moveType);
	}
	
	public IEnumerator Translation(Transform thisTransform, Vector3 endPos, float value, MoveObject.MoveType moveType){
		yield return Translation(thisTransform, thisTransform.position, thisTransform.position+endPos, value, moveType);
	}
	
	public IEnumerator Translation(Transform thisTransform, Vector3 startPos, Vector3 endPos, float value, MoveObject.MoveType moveType){
		// With Time, value is a duration. With Speed, value is units per second: a distance of 10
		// at value 5 gives rate 0.5, about 2 seconds.
		float rate = moveType == MoveType.Time ? 1.0f/value : 1.0f/Vector3.Distance(startPos,endPos)*value;	// Translation rate
		float t    = 0.0f;

		while (t < 1.0){
			t += Time.deltaTime * rate;
			// SmoothStep clamps t, so the overshoot on the final frame lands exactly on endPos.
			thisTransform.position = Vector3.Lerp(startPos, endPos, Mathf.SmoothStep(0.0f,1.0f,t));
			yield return null;
		}
	}
	
	public IEnumerator Rotation(Transform thisTransform, Vector3 degrees, float time){
		Quaternion startRotation = thisTransform.rotation;
		Quaternion endRotation = thisTransform.rotation * Quaternion.Euler(degrees);
		float rate = 1.0f/time;
		float t = 0.0f;
		
		while (t < 1.0f){
			t += Time.deltaTime * rate;
			thisTransform.rotation = Quaternion.Slerp(startRotation, endRotation, t); 
			yield return null;
		}
	}
}
