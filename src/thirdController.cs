/*
 * Moves the object along move at speed units per second, ignoring crouch and jump.
 */
using UnityEngine;

public class thirdController : MonoBehaviour
{
	public float speed = 1f;

	public void Move(Vector3 move, bool crouch, bool jump)
	{
		transform.position += move * speed * Time.deltaTime;
	}
}
