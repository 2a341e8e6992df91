/*
 * On the first Update it moves this object onto targetTransform's pose and adds a CharacterJoint
 * to connectedBody with the given axis and anchor. The twist limit is ±20 and both swing limits
 * are 45. It then removes this component so the joint is made once. Gizmos draw the anchor in the
 * target's frame in green and in this object's frame in yellow; the two coincide once the poses
 * match.
 */
using UnityEngine;

public class HingeJointCreator : MonoBehaviour
{
    public Transform targetTransform;
    public Rigidbody connectedBody;
    public Vector3 axis;
    public Vector3 anchor;

	protected void Start()
	{
		useGUILayout = false;
	}
	
	
	protected void Update()
	{
	    createJoint();
	    Destroy(this);
	}
	
	private void createJoint()
	{
	    transform.position = targetTransform.position;
	    transform.rotation = targetTransform.rotation;
		CharacterJoint joint = gameObject.AddComponent<CharacterJoint>();
		joint.connectedBody = connectedBody;
		joint.axis = axis;
		joint.anchor = anchor;
		joint.lowTwistLimit = new SoftJointLimit{limit = -20};
		joint.highTwistLimit = new SoftJointLimit{limit = 20};
		joint.swing1Limit = new SoftJointLimit{limit = 45};
		joint.swing2Limit = new SoftJointLimit{limit = 45};
	}
	
	protected void OnDrawGizmos()
	{
	    Gizmos.color = Color.green;
	    Gizmos.DrawLine(targetTransform.position, targetTransform.TransformPoint(anchor));
	    Gizmos.DrawSphere(targetTransform.TransformPoint(anchor), 0.03f);
	    Gizmos.color = Color.yellow;
        Vector3 connectedAnchor = transform.TransformPoint(anchor);
	    Gizmos.DrawSphere(connectedAnchor, 0.03f);
	    Gizmos.DrawLine(targetTransform.position, connectedAnchor);
	}
}
