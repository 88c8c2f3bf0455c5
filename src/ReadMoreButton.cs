/*
 * Opens its openurl when a mouse press on it is released.
 */
using UnityEngine;

public class ReadMoreButton : MonoBehaviour
{
	public string openurl;

	private void OnMouseUp()
	{
		Application.OpenURL(openurl);
	}
}
