/*
 * Inspector data for a ramp: tube and pylon materials, ground collider and width.
 */
using UnityEngine;

public class Rump : MonoBehaviour 
{


    public Material tubeMaterial;
    public Material pylonMaterial;
    public Collider ground;
    public float width = 2;
   
}
