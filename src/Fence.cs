/*
 * Inspector data for a fence: pole and plank objects, road collider, offset and length.
 */
using UnityEngine;

public class Fence : MonoBehaviour
{

	public GameObject pole;
	public GameObject planks;
	public Collider road;
	
	public Vector3 offset;
	public float length = 2;

}
