/*
 * Each frame moves the object a speed-scaled share of the way to a point distance back along the
 * target's forward axis; without a target it stays still.
 */
using UnityEngine;

public class CamZoomEffect : MonoBehaviour
{
	public float distance = 1f;

	public float easing = 3f;

	private Transform target;

	public void SetTarget(Transform target)
	{
		this.target = target;
	}

	private void Update()
	{
		if (target)
		{
			// A frame's picture faces back along its forward axis.
			Vector3 point = target.position - target.forward * distance;
			transform.position = Vector3.Lerp(transform.position, point, Mathf.Min(1f, easing * Time.deltaTime));
		}
	}
}
