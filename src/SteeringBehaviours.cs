using UnityEngine;

public enum SteeringBehaviour {
	Seek,
	Arrive,
	Wander,
	Idle,
	Attack,
	RandomAnimation
};

/// <summary>
/// Moves its object by the behaviour the state machines pick through SendMessage. Idle, Attack and
/// RandomAnimation stand still, and so do Seek and Arrive with no target.
/// </summary>
public class SteeringBehaviours : MonoBehaviour {
	public SteeringBehaviour CurrentBehaviour = SteeringBehaviour.Idle;
	public bool MustRun;
	public Transform target;

	public float walkSpeed = 2f;
	public float runSpeed = 5f;
	// Within this distance Arrive slows down in step with the distance left.
	public float arriveSlowingRadius = 2f;
	// Wander walks to random points within this distance of where it is.
	public float wanderRadius = 5f;
	public string[] randomAnimations = { "Roar", "LookAround", "Sniff" };

	private Vector3 wanderPoint;
	private bool hasWanderPoint;

	void SetBehaviour(SteeringBehaviour newBehaviour) {
		CurrentBehaviour = newBehaviour;
		hasWanderPoint = false;
	}

	void TurnOptionMustRun(bool mustRun) {
		MustRun = mustRun;
	}

	void SetTargetForSteeringBehaviours(Transform newTarget) {
		target = newTarget;
	}

	void PlayRandomAnimation() {
		GetComponent<Animation>().Play(randomAnimations[Random.Range(0, randomAnimations.Length)]);
	}

	// Update is called once per frame
	void Update () {
		float step = (MustRun ? runSpeed : walkSpeed) * Time.deltaTime;

		switch (CurrentBehaviour) {
		case SteeringBehaviour.Seek:
			if (target) {
				MoveTowards(target.position, step);
			}
			break;
		case SteeringBehaviour.Arrive:
			if (target) {
				float distance = Vector3.Distance(transform.position, target.position);
				MoveTowards(target.position, step * Mathf.Min(1f, distance / arriveSlowingRadius));
			}
			break;
		case SteeringBehaviour.Wander:
			if (!hasWanderPoint || Vector3.Distance(transform.position, wanderPoint) < 0.01f) {
				wanderPoint = transform.position + Random.onUnitSphere * wanderRadius;
				wanderPoint.y = transform.position.y;
				hasWanderPoint = true;
			}
			MoveTowards(wanderPoint, step);
			break;
		}
	}

	private void MoveTowards(Vector3 point, float step) {
		transform.position = Vector3.MoveTowards(transform.position, point, step);
	}
}
