using UnityEngine;

public class Die : MonoBehaviour{
	public Transform BiteMountPoint;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	void MountToBiteMountPoint(Transform newBiteMountPoint)
	{
		BiteMountPoint = newBiteMountPoint;
	}
	
	/// <summary>
	/// Reparented to BiteMountPoint to be carried; steering is disabled so it stops moving itself.
	/// </summary>
	void Kill()
	{
		transform.parent = BiteMountPoint;
		GetComponent<SteeringBehaviours>().enabled = false;
		transform.SendMessage("FollowParentFromNowOn");
	}
}
