/*
 * Removes its object at start when the product info reports a billing or demo build.
 */
using UnityEngine;

public class NotBillingObject : MonoBehaviour {

	// Use this for initialization
	protected void Start () 
	{
		if(ProductInfo.Instance.isBilling || ProductInfo.Instance.isDemo)
		{
			Destroy(gameObject);
		}
	}
}
