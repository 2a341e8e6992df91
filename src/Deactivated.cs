/*
 * On Awake, deactivates its object and every child, then removes only this component.
 */
using UnityEngine;

public class Deactivated : MonoBehaviour
{

    public Deactivated()
    {
    }
    protected void Awake()
    {
        useGUILayout = false;
        gameObject.SetActiveRecursively(false);
        Destroy(this);
    }
}
