/*
 * ScreenDark starts a one-second coroutine. It lerps the renderer's own material alpha to the
 * given value and slides the object to targetmovein, then loads level_N unless the level is
 * negative.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScreenFader : MonoBehaviour
{
	public Vector3 targetmovein;

	public void ScreenDark(float alpha, int level)
	{
		StartCoroutine(fade(alpha, level));
	}

	private IEnumerator fade(float alpha, int level)
	{
		Material material = GetComponent<MeshRenderer>().material;
		Color color = material.color;
		float startAlpha = color.a;
		Vector3 startPosition = transform.localPosition;
		// Over a second.
		for (float t = 0f; t < 1f; t += Time.deltaTime)
		{
			yield return null;
			// k runs a frame ahead of t so that the last step lands exactly on 1; with 0.02 steps,
			// t = 0.98 gives k = 1.
			float k = Mathf.Min(1f, t + Time.deltaTime);
			color.a = Mathf.Lerp(startAlpha, alpha, k);
			material.color = color;
			transform.localPosition = Vector3.Lerp(startPosition, targetmovein, k);
		}
		// Level -1 loads nothing: the caller loads its own scene.
		if (level >= 0)
		{
			SceneManager.LoadScene("level_" + level);
		}
	}
}
