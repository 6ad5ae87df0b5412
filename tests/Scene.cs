using UnityEngine;
using Xunit;

// The scene is global, as in Unity.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the parts of the scene a test needs, joined as in the game, and runs frames.
static class Scene {
	public static void Frames(float seconds) {
		for (int frame = 0; frame < seconds * 50; frame++) {
			Engine.Step(0.02f);
		}
	}

	public static Transform Tagged(string name, string tag, Vector3 position) {
		var o = new GameObject(name);
		o.tag = tag;
		o.transform.position = position;
		return o.transform;
	}

	public static FSMGoat Goat(Vector3 position) {
		var goat = new GameObject("Goat");
		goat.transform.position = position;
		goat.AddComponent<SteeringBehaviours>();
		return goat.AddComponent<FSMGoat>();
	}

	public static FSMDino Dino(Vector3 position) {
		var dino = new GameObject("Dino");
		dino.transform.position = position;
		dino.AddComponent<SteeringBehaviours>();
		dino.AddComponent<Animation>();
		var mouth = new GameObject("Mount_dummy");
		mouth.transform.parent = dino.transform;
		mouth.transform.localPosition = new Vector3(0, 0.5f, 0);
		FSMDino fsm = dino.AddComponent<FSMDino>();
		fsm.MountBitePoint = mouth.transform;
		return fsm;
	}

	// A goat of the GoatManager with no scripts, standing where it is put.
	public static Transform Prey(Transform goatManager, Vector3 position) {
		var goat = new GameObject("Prey");
		goat.transform.position = position;
		goat.transform.parent = goatManager;
		return goat.transform;
	}
}
