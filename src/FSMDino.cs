using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Predator state machine. One state handler runs per frame from a coroutine; steering is driven
/// only through SendMessage calls to components on the same object.
/// </summary>
public class FSMDino : MonoBehaviour {
	public enum State {
		Init,
		Follow,
		Idle,
		Attack,
		RandomAnim
	};

	public State CurrentState;

	private float distance;

	public Transform target;
	private Transform myTransform;

	//Other Variables
	public bool attackInProgress;
	public float tmrAttack;
	public bool randomAnimInProgress;
	public float tmrRandomAnim;
	public float tmrRandomAnimPlaying;
	public float tmrRecheckClosestTarget;

	public Transform MountBitePoint;

	public Transform goatManager;

	public float MinDistanceToStartAttack = 1f;

	private bool _alive = true;

	public float attackDuration = 2;
	public float randomAnimInterval = 2;
	public float  minRandomAnimAnimation = 2;
	public float  maxRandomAnimAnimation = 4;
	public float  randomAnimPlayingLength = 2;
	public float RecheckClosestTargetInterval = 1;

	void Start () {
		CurrentState = State.Init;

		// Requires an object tagged GoatManager in the scene; its children are the candidate prey.
		goatManager = GameObject.FindWithTag("GoatManager").transform;

		// The interval between random animations is picked once per predator, so several predators
		// don't all pause at the same time.
		randomAnimInterval = UnityEngine.Random.Range(minRandomAnimAnimation, maxRandomAnimAnimation);

		StartCoroutine ("FSMCoroutine");
	}

	/// <summary>
	/// Stops for good once Die clears _alive; nothing restarts the coroutine.
	/// </summary>
	private IEnumerator FSMCoroutine() {
		while(_alive) {
			switch (CurrentState) {
			case State.Init: 		Init ();		break;
			case State.Follow: 		Follow ();		break;
			case State.Idle: 		Idle ();		break;
			case State.Attack: 		Attack ();		break;
			case State.RandomAnim: 	RandomAnim ();	break;
			default:				Debug.LogError("Unknown FSM state"); break;
			}
			yield return null;
		}
	}

	//Called at Start to perform some setup
	private void Init() {
		//Cache ourselves (the Transform) for easy access later on
		myTransform = transform;

		// myTransform must be set before this, because target selection and every state change
		// send messages through it.
		DetermineTargetForFSM();

		ChangeStateToIdle();
	}

	//When "idling" the character will simply execute the Wander steering behaviour when he finds no target.
	//When he does find a target, he stops Wandering and starts Following it
	private void Idle() {
		DetermineTargetForFSM();

		//When the character has found a target he should start following it
		if(target != null) {
			ChangeStateToFollow();
		}
		//When he has NOT found a target, he should do the wander-thingy
		else {
			DoActualIdle();
		}
	}

	//When following we want to check if there is still a target to follow (Otherwise go back to Idle state).
	//We also need to check if we have gotten close enough to attack it (When close enough --> Attack state)
	private void Follow() {
		//random anim
		tmrRandomAnim 		+= Time.deltaTime;
		// Leaving for RandomAnim ends Follow for this frame, so nothing overwrites the state.
		if(tmrRandomAnim > randomAnimInterval) {
			tmrRandomAnim 	= 0;
			ChangeStateToRandomAnim();
			return;
		}


		//First we need to make sure that there still is a target to follow
		if(target == null) {
			Debug.Log ("No target left to follow");
			ChangeStateToIdle();
		}
		//Then we can actually check if the target is close enough to the Dino to ATTACK it
		else {
			// Distance is measured from the bite point, not the body, so attacks start when the
			// mouth is within range.
			distance = Vector3.Distance(target.position, MountBitePoint.position);
			{
				if(distance < MinDistanceToStartAttack) {
					ChangeStateToAttack();
					//The prey in reach stays the target, so no recheck this frame
					return;
				}
				//When a target to follow was found, and we can't start attacking it yet, we should DO the "Following"
				else {
					DoActualFollowing();	//Just a simple function that will actually move our character towards the target
				}
			}
		}

		tmrRecheckClosestTarget 		+= Time.deltaTime;
		// Rechecking only every RecheckClosestTargetInterval seconds avoids scanning every prey
		// each frame. With an interval of 1, a closer goat is picked up at most about a second
		// later.
		if(tmrRecheckClosestTarget > RecheckClosestTargetInterval) {
			tmrRecheckClosestTarget = 0;
			DetermineTargetForFSM();
		}

	}

	private void Attack() {
		DoActualAttack();
	}

	private void RandomAnim() {
		DoActualRandomAnim();
	}

	private void DoActualFollowing() {

	}

	private void DoActualIdle() {

	}

	private void DoActualAttack() {

		// The first Attack frame only arms the timer, so the attack lasts attackDuration plus one
		// frame.
		if(!attackInProgress) {
			attackInProgress = true;
		}
		//When attacking is not yet finished
		else {



			//update timer
			tmrAttack += Time.deltaTime;

			//when timer passes duration length
			if(tmrAttack > attackDuration) {
				//reset
				tmrAttack 			= 0;
				attackInProgress 	= false;

				// This assumes the bitten prey is already parented under the bite point; with no
				// child, GetChild(0) throws.
				GameObject.Destroy (MountBitePoint.GetChild(0).gameObject);

				//end attack
				ChangeStateToIdle();

			}

		}


	}

	private void DoActualRandomAnim() {
		// The first frame only arms the timer; the return to Follow comes after
		// randomAnimPlayingLength seconds.
		if(!randomAnimInProgress) {
			randomAnimInProgress 	= true;
		}
		//When the random animation is not yet finished
		else {

			//update timer
			tmrRandomAnimPlaying += Time.deltaTime;

			//when timer passes duration length
			if(tmrRandomAnimPlaying > randomAnimPlayingLength) {
				//reset
				tmrRandomAnimPlaying 	= 0;
				randomAnimInProgress 	= false;

				ChangeStateToFollow();

			}

		}
	}


	//Switches the steering behaviour to Seek (running) towards the current target.
	private void ChangeStateToFollow() {
		myTransform.SendMessage ("TurnOptionMustRun", true);
		// Re-sends the target because it may have changed while idle or attacking.
		SetTargetForFSM(target);
		myTransform.SendMessage ("SetBehaviour", SteeringBehaviour.Seek);
		CurrentState = State.Follow;
	}


	//Switches the steering behaviour to Wander.
	private void ChangeStateToIdle() {
		myTransform.SendMessage ("TurnOptionMustRun", false);
		myTransform.SendMessage ("SetBehaviour", SteeringBehaviour.Wander);
		CurrentState = State.Idle;
	}


	//Switches the steering behaviour to Attack.
	private void ChangeStateToAttack() {
		myTransform.SendMessage ("TurnOptionMustRun", false);
		myTransform.SendMessage ("SetBehaviour", SteeringBehaviour.Attack);
		CurrentState = State.Attack;
	}

	//A state for random animation playing which cancels other activities.
	//The RandomAnimation steering behaviour is the only one on during this time.
	private void ChangeStateToRandomAnim() {
		myTransform.SendMessage ("TurnOptionMustRun", false);
		myTransform.SendMessage ("SetBehaviour", SteeringBehaviour.RandomAnimation);
		myTransform.SendMessage ("PlayRandomAnimation");
		CurrentState = State.RandomAnim;
	}


	//Call this function when you want to kill off the Follower
	public void Die() {
		_alive = false;
	}


	//THIS IS WHERE YOU DECIDE WHAT SHOULD BE THE TARGET
	//FOR THE MOVING PARENT
	public void DetermineTargetForFSM() {
		
		if(goatManager.GetChildCount() > 0) {
			// The 9999 start value means prey farther than that are never chosen. Using <= lets a
			// later child win a tie.
			float leastDist 	= 9999;
			float tempDist 		= 9999;

			for(int i=0; i<goatManager.GetChildCount(); i++) {
				//determine the distance
				tempDist = Vector3.Distance (myTransform.position, goatManager.GetChild(i).position);

				if(tempDist <= leastDist) {
					target 		= goatManager.GetChild (i);
					leastDist 	= tempDist;

				}

			}

			// With no children, target keeps its old value, which may be a destroyed object that
			// compares equal to null.
			SetTargetForFSM(target);

		}

	}

	public void SetTargetForFSM(Transform target) {
		myTransform.SendMessage ("SetTargetForSteeringBehaviours", target);
	}

	/// <summary>
	/// Fired by the attack animation's event. The prey is mounted before Kill is sent so it is
	/// already attached to the mouth.
	/// </summary>
	public void Bite() {
		if(target) {
			target.SendMessage ("MountToBiteMountPoint", MountBitePoint);
			target.SendMessage ("Kill");
		}
	}


}
