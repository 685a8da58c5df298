/*
 * Moves its object to one of the entries in positions through a coroutine, either at once or over
 * duration seconds, and optionally after a delay.
 */
using UnityEngine;
using System.Collections;

public class AnimateTweenUsingPositionArray : MonoBehaviour {

	// Position 0 is on screen, 1 off screen.
	public Vector3[] positions;
	public float duration = 0.3f;

	public void MoveToPostion(int index, bool instant = false, float delay = 0f) {
		StartCoroutine(Move(positions[index], instant ? 0f : duration, delay));
	}

	IEnumerator Move(Vector3 target, float time, float delay) {
		if (delay > 0f)
			yield return new WaitForSeconds(delay);
		Vector3 start = transform.position;
		// The blend fraction t / time climbs from 0 toward 1, one frame per step. When time is 0
		// (an instant move) the loop never runs, and the last assignment still lands exactly on
		// target.
		for (float t = 0f; t < time; t += Time.deltaTime) {
			transform.position = Vector3.Lerp(start, target, t / time);
			yield return null;
		}
		transform.position = target;
	}
}
