/*
 * Pulls this object toward the "Mount_dummy" transform each frame, pulling harder as it gets
 * closer, until FollowParentFromNowOn is called; from then on it pins its local position to its
 * parent's origin.
 */
using UnityEngine;

public class FollowParent : MonoBehaviour {

	private Transform myTransform;

	public bool mustFollowParent;
	public Transform dinoMouth;

	public float maxDamping = 1f;


	public float damping = 1f;

	void Start () {
		myTransform = transform;

		if(GameObject.Find ("Mount_dummy")) {
			dinoMouth = GameObject.Find ("Mount_dummy").transform;
		}


	}
	
	// Update is called once per frame
	void Update () {

		if(mustFollowParent) {
			myTransform.localPosition = Vector3.zero;
		}
		else {
			// Damping is 1/distance^5, so at distance 2 it is 1/32 ≈ 0.03; below distance 1, or at
			// exactly 0 where it becomes infinity, the maxDamping cap takes over.
			damping = Mathf.Pow(Vector3.Distance(myTransform.position, dinoMouth.position), 5f);
			damping = 1f / damping;

			if(damping > maxDamping) {
				damping = maxDamping;
			}

			myTransform.position = Vector3.Lerp(myTransform.position, dinoMouth.position, damping*Time.deltaTime);
		}



	}

	public void FollowParentFromNowOn() {
		mustFollowParent = true;
	}
}
