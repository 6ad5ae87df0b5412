using UnityEngine;

public class FollowMouseCursor : MonoBehaviour {
	private Transform myTransform;

	public float speed;

	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//http://answers.unity3d.com/questions/268373/mouse-movement-in-3d-space.html
	void FixedUpdate() {


		// Figure out where in the 3D world the mouse cursor is:
		Plane plane = new Plane(Vector3.up, transform.position);
		// Needs a camera tagged MainCamera.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		float distance = 0;
		// Raycast fails when the ray is parallel to the ground plane or points away from it; the
		// marker then keeps its last position.
		if (plane.Raycast(ray, out distance)) 
		{
			Vector3 targetPoint = ray.GetPoint(distance);		
			myTransform.position = targetPoint;	//just set the position to that point it'll follow
		}

	}



}
