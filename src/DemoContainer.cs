/*
 * Destroys its game object at Start when ProductInfo has ads turned off.
 */
using UnityEngine;

public class DemoContainer : MonoBehaviour 
{

    public DemoContainer()
    {
    }
    protected void Start()
    {
        if (!ProductInfo.Instance.isAd)
        {
	        Destroy(gameObject);
        }
    }
}
