/*
 * Destroys its game object at Start when ProductInfo has billing turned off.
 */
using UnityEngine;

public class BillingObject : MonoBehaviour 
{

    public BillingObject()
    {
    }
    // Use this for initialization	
	protected void Start() 
	{
		if (!ProductInfo.Instance.isBilling)
		{
			Destroy(gameObject);
		}		
	}
}
