/*
 * FadeIn starts a timer that Update advances each frame; after fadeDuration seconds the timer goes
 * back to -1 and OnFadeInComplete is called once.
 */
using System;
using UnityEngine;

public class FadeInFadeOut : MonoBehaviour
{
	public Action OnFadeInComplete;
	public float fadeDuration = 1;

	float fadeTime = -1;

	public void FadeIn ()
	{
		fadeTime = 0;
	}

	void Update ()
	{
		if (fadeTime < 0) {
			return;
		}
		fadeTime += Time.deltaTime;
		if (fadeTime >= fadeDuration) {
			fadeTime = -1;
			if (OnFadeInComplete != null) {
				OnFadeInComplete ();
			}
		}
	}
}
