// Plays Unity's part and no more: builds the scene Unity would load, moves the mouse as a player
// would, fires the attack clip's "Bite" event, runs a minute of game time frame by frame and prints
// what happens.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The goat is only the template handed to the manager below: kept out of play, its own scripts
/// never run, and the goats seen later are children of the manager.
/// </summary>
static class Example {
	static void Main() {
		var camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 30, 0);
		camera.AddComponent<Camera>();

		var marker = new GameObject("Target");
		marker.tag = "TargetThatFollowsTheMouse";
		marker.AddComponent<FollowMouseCursor>();

		var goat = new GameObject("Goat");
		goat.AddComponent<SteeringBehaviours>();
		goat.AddComponent<FSMGoat>();
		goat.AddComponent<Die>();
		goat.AddComponent<FollowParent>();
		Engine.KeepOutOfPlay(goat);

		var goatManager = new GameObject("GoatManager");
		goatManager.tag = "GoatManager";
		goatManager.AddComponent<EnemyManager>().Enemies = new[] { goat.transform };

		var dino = new GameObject("Dino");
		dino.transform.position = new Vector3(40, 0, -40);
		dino.AddComponent<SteeringBehaviours>();
		Animation animation = dino.AddComponent<Animation>();
		FSMDino fsm = dino.AddComponent<FSMDino>();
		var mouth = new GameObject("Mount_dummy");
		mouth.transform.parent = dino.transform;
		mouth.transform.localPosition = new Vector3(0, 0.5f, 0);
		fsm.MountBitePoint = mouth.transform;

		// ADCVideoZoneType has no members, so its default is 0, and it prints as 0.
		var zone = new ADCVideoZone("videoZone", default(ADCVideoZoneType));
		Console.WriteLine("Ad zone " + zone.zoneId + " of type " + zone.zoneType);

		var goats = new List<Transform>();
		FSMDino.State state = fsm.CurrentState;
		Transform bitten = null;
		List<Transform> stopped = null;
		// 3900 frames of 1/60 s make 65 s: Die() goes out at 60 s, and the last 5 s show the
		// states holding.
		for (int frame = 1; frame <= 3900; frame++) {
			float time = frame / 60f;
			string at = time.ToString("F2") + "s ";
			// The player circles the mouse around the middle of the screen.
			Input.mousePosition = new Vector3(400 + 250 * MathF.Cos(time / 6), 300 + 200 * MathF.Sin(time / 6), 0);
			// The mouse is set before the frame so the marker follows this frame's mouse; the
			// circle, 250 by 200 pixels around the middle of the 800 by 600 screen, takes 12π ≈
			// 37.7 s.
			Engine.Step(1 / 60f);

			for (int i = 0; i < goatManager.transform.GetChildCount(); i++) {
				Transform child = goatManager.transform.GetChild(i);
				if (!goats.Contains(child)) {
					goats.Add(child);
					Console.WriteLine(at + child.name + " spawned at " + child.position);
				}
			}
			foreach (Transform g in goats.ToArray()) {
				// A destroyed goat compares equal to null through Object's operator while the
				// reference stays usable, so its name can still be printed.
				if (g == null) {
					goats.Remove(g);
					Console.WriteLine(at + g.name + " destroyed");
				}
			}
			if (fsm.CurrentState != state) {
				state = fsm.CurrentState;
				Console.WriteLine(at + "Dino " + state + " at " + dino.transform.position + (fsm.target ? ", target " + fsm.target.name : "")
					+ (state == FSMDino.State.RandomAnim ? " playing " + animation.playing : ""));
				if (state == FSMDino.State.Attack) {
					bitten = fsm.target;
					// Bite parents the goat to the mouth, which the next line shows by the goat's
					// parent's name.
					dino.SendMessage("Bite");
					Console.WriteLine(at + "Dino bites " + bitten.name + ", now a child of " + bitten.parent.name);
				}
			}
			if (frame % 600 == 0) {
				Console.WriteLine(at + "marker at " + marker.transform.position);
				foreach (Transform g in goats) {
					Console.WriteLine("    " + g.name + " " + g.GetComponent<FSMGoat>().CurrentState + ", "
						+ Vector3.Distance(g.position, marker.transform.position).ToString("F1") + " from the marker");
				}
			}
			// After a minute the example calls Die() on the state machines, as nothing in the game does:
			// their states stay as they are.
			if (frame == 3600) {
				// A copy, so the goats told to die are the ones reported at 65 s, whatever spawns
				// or goes after.
				stopped = new List<Transform>(goats);
				fsm.Die();
				stopped.ForEach(g => g.GetComponent<FSMGoat>().Die());
				Console.WriteLine(at + "Die() sent to the dino and the goats");
			}
			if (frame == 3600 || frame == 3900) {
				Console.WriteLine(at + "Dino " + fsm.CurrentState + "; " + States(stopped));
			}
			// bitten turns false once the goat is destroyed, which ends these once-a-second lines.
			if (bitten && frame % 60 == 0) {
				Console.WriteLine(at + "carrying " + bitten.name + " at " + bitten.position + ", mouth at " + mouth.transform.position);
			}
		}
	}

	/// <summary>
	/// Called only after stopped is filled in the same frame-3600 pass, so it never gets null.
	/// </summary>
	static string States(List<Transform> goats) {
		return string.Join(", ", goats.ConvertAll(g => g.name + " " + g.GetComponent<FSMGoat>().CurrentState));
	}
}
