/*
 * Execute sends methodName with value up the parent chain and does not need a receiver to exist.
 */
using UnityEngine;

public class MessageSender : MonoBehaviour {
	public string methodName;
	public object value;

	protected void Start () {
		useGUILayout = false;
	}

	public void Execute() {
		SendMessageUpwards(methodName, value, SendMessageOptions.DontRequireReceiver);
	}
}
