using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Prey state machine. It follows the mouse marker with hysteresis: it stops inside
/// MinDistanceToStopFollowing and restarts beyond MaxDistanceToStartFollowingAgain.
/// </summary>
public class FSMGoat : MonoBehaviour {
	public enum State {
		Init,
		Follow,
		Idle
	};

	public State CurrentState;

	private float distance;

	//Variables shared with all other FSM functions
	public float MinDistanceToStopFollowing = 2;
	/// <summary>
	/// Keep this above MinDistanceToStopFollowing. The gap, 2 to 3 by default, stops the goat
	/// flickering between Follow and Idle at the boundary.
	/// </summary>
	public float MaxDistanceToStartFollowingAgain = 3;

	public Transform target;
	private Transform myTransform;

	private bool _alive = true;

	void Start () {
		CurrentState = State.Init;

		StartCoroutine ("FSMCoroutine");
	}

	private IEnumerator FSMCoroutine() {
		while(_alive) {
			switch (CurrentState) {
			case State.Init: 	Init ();		break;
			case State.Follow: 	Follow ();		break;
			case State.Idle: 	Idle ();		break;
			default:			Debug.LogError("Unknown FSM state"); break;
			}
			yield return null;
		}
	}

	//Called at Start to perform some setup
	private void Init() {
		//Cache ourselves (the Transform) for easy access later on
		myTransform = transform;

		DetermineTargetForFSM();

		// Enters Follow even when no marker was found; Follow then falls through to Idle.
		ChangeStateToFollow();
	}

	//When following we want to check if there is still a target and whether we got close enough to stop (Then go to Idle state)
	private void Follow() {

		//First we need to make sure that there still is a target to follow
		if(target == null) {
			Debug.Log ("No target left to follow");
			ChangeStateToIdle();
		}
		//Then we can actually check if the target is too close
		else {
			distance = Vector3.Distance(target.position, myTransform.position);
			if(distance < MinDistanceToStopFollowing) {
				ChangeStateToIdle();
			}
			//When a target to follow was found, and it's not too close, we should DO the "Following"
			else {
				DoActualFollowing();	//Just a simple function that will actually move our character towards the target
			}
		}

	}

	//When "idling" the character stands still until the target has moved far enough away,
	//then he starts Following it again
	private void Idle() {
		//With no target to follow he keeps idling
		if(target == null) {
			DoActualIdle();
			return;
		}
		distance = Vector3.Distance(target.position, myTransform.position);
		//When the target has moved far enough away he should start following it again
		if(distance > MaxDistanceToStartFollowingAgain) {
			ChangeStateToFollow();
		}
		//Otherwise he keeps idling
		else {
			DoActualIdle();
		}
	}

	private void DoActualFollowing() {

	}

	private void DoActualIdle() {
		
	}
		

	//Switches the steering behaviour to Arrive (running) at the current target.
	private void ChangeStateToFollow() {
		myTransform.SendMessage ("TurnOptionMustRun", true);
		SetTargetForFSM(target);
		// Arrive slows the goat down near the marker, where Seek would overshoot it.
		myTransform.SendMessage ("SetBehaviour", SteeringBehaviour.Arrive);
		CurrentState = State.Follow;
	}


	//Switches the steering behaviour to Idle.
	private void ChangeStateToIdle() {
		myTransform.SendMessage ("TurnOptionMustRun", false);
		myTransform.SendMessage ("SetBehaviour", SteeringBehaviour.Idle);
		CurrentState = State.Idle;
	}


	//Call this function when you want to kill off the Follower
	public void Die() {
		_alive = false;
	}


	public void DetermineTargetForFSM() {
		// Looked up only once at Init, so a marker created later is never picked up.
		GameObject mouseTarget = GameObject.FindWithTag("TargetThatFollowsTheMouse");

		if(mouseTarget) {

			target = mouseTarget.transform;
			SetTargetForFSM(target);
		}
		else{

			Debug.LogWarning("No target could be found");
		}
			

	}

	public void SetTargetForFSM(Transform target) {
		myTransform.SendMessage ("SetTargetForSteeringBehaviours", target);
	}


}
