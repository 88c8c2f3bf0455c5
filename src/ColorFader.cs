/*
 * Eases its material's RGB toward targetColor each frame, keeping alpha; init must run before
 * Update, which uses the material and colour that init reads.
 */
using UnityEngine;

public class ColorFader : MonoBehaviour
{
	public Vector3 targetColor;

	public float speed = 2f;

	private Material material;

	private Vector3 color;

	public void init()
	{
		material = GetComponent<MeshRenderer>().material;
		color = new Vector3(material.color.r, material.color.g, material.color.b);
	}

	private void Update()
	{
		color = Vector3.Lerp(color, targetColor, Mathf.Min(1f, speed * Time.deltaTime));
		material.color = new Color(color.x, color.y, color.z, material.color.a);
	}
}
