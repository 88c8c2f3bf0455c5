/*
 * Holds the renderers for a level frame's picture and its lock.
 */
using UnityEngine;

public class FrameData : MonoBehaviour
{
	public MeshRenderer levelMaterial;

	public MeshRenderer lockMaterial;
}
