using UnityEngine;

public class Pathwalker : MonoBehaviour
{
	public Transform[] waypoints;

	public float reachDistance = 0.05f;

	private int target;

	private void Update()
	{
		Vector3 direction = waypoints[target].position - transform.position;
		if (direction.magnitude < reachDistance)
		{
			target = (target + 1) % waypoints.Length;
			direction = waypoints[target].position - transform.position;
		}
		GetComponent<thirdController>().Move(direction.normalized, false, false);
	}

	// The slide carries the character past the point it was walking to, so it aims at the one
	// after that.
	public void SlideOne(Vector3 slide)
	{
		target = (target + 1) % waypoints.Length;
	}
}
