/*
 * Holds a reference to the tree object set up with it.
 */
using UnityEngine;

public class MukiController : MonoBehaviour
{
	public GameObject tree;
}
