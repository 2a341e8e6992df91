/*
 * Holds a tab order number for a button and no behaviour.
 */
using UnityEngine;

public class XPButton : MonoBehaviour {

	public int tabOrder;
}
