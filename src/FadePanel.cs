using System.Collections;
using UnityEngine;

public class FadePanel : MonoBehaviour
{
	private const float FADE_TIME = 0.5f;
	public float Alpha = 1f;
	
	public void FadeIn()
	{
		StartCoroutine(Fade());
	}// FadeIn
	
	private IEnumerator Fade()
	{
		for (Alpha = 1f; Alpha > 0f; Alpha -= Time.deltaTime / FADE_TIME)
		{
			yield return null;
		}// for
		Alpha = 0f;
	}// Fade
}// class FadePanel
