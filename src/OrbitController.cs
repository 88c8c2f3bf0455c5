using UnityEngine;

public class OrbitController : MonoBehaviour
{
	public static float track;

	// How far track moves for a drag across the whole screen width.
	public float dragSpeed = 1f;

	public float degreesPerTrack = 100f;

	public float trackPerLevel = 0.2f;

	private bool hasTarget;

	private float targetTrack;

	private bool dragging;

	private float lastMouseX;

	public float ScrollToTargetLevel(int level)
	{
		hasTarget = true;
		targetTrack = level * trackPerLevel;
		return Mathf.Abs(targetTrack - track);
	}

	private void Update()
	{
		if (hasTarget)
		{
			// 0.2 a second, as LevelStart's wait of 0.05 + distance * 5 seconds expects.
			track = Mathf.MoveTowards(track, targetTrack, 0.2f * Time.deltaTime);
		}
		else if (Input.GetMouseButton(0))
		{
			if (dragging)
			{
				track += (Input.mousePosition.x - lastMouseX) / Screen.width * dragSpeed;
			}
			lastMouseX = Input.mousePosition.x;
		}
		dragging = Input.GetMouseButton(0);
		Vector3 eulerAngles = transform.eulerAngles;
		eulerAngles.y = track * degreesPerTrack;
		transform.eulerAngles = eulerAngles;
	}
}
