// Stand-in for the part of the Unity engine that plays a scene: the frame loop, which has no Unity
// name. The example and the tests call it in Unity's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();

		// One frame: Start of scripts not started yet, FixedUpdate, Update, then the coroutines started
		// before this frame; the objects destroyed during it go at its end.
		public static void Step(float deltaTime) {
			Time.deltaTime = deltaTime;
			var waiting = coroutines.ToArray();
			coroutines.Clear();
			var scripts = new List<MonoBehaviour>();
			foreach (GameObject o in objects) {
				foreach (Component component in o.components) {
					if (component is MonoBehaviour script) {
						scripts.Add(script);
					}
				}
			}
			foreach (MonoBehaviour script in scripts) {
				if (script.enabled && !script.started) {
					script.started = true;
					Call(script, "Start");
				}
			}
			foreach (string message in new[] { "FixedUpdate", "Update" }) {
				foreach (MonoBehaviour script in scripts) {
					if (script.enabled) {
						Call(script, message);
					}
				}
			}
			foreach (var (owner, routine) in waiting) {
				Resume(owner, routine);
			}
			foreach (GameObject o in destroyed) {
				Remove(o);
			}
			destroyed.Clear();
			coroutines.RemoveAll(c => c.owner.destroyed);
		}

		// Keeps an object and its children out of play, as a prefab asset is, for Instantiate to copy.
		public static void KeepOutOfPlay(GameObject asset) {
			objects.Remove(asset);
			foreach (Transform child in asset.transform.children) {
				KeepOutOfPlay(child.gameObject);
			}
		}

		// Empties the scene.
		public static void Clear() {
			objects.Clear();
			destroyed.Clear();
			coroutines.Clear();
		}

		static void Remove(GameObject o) {
			o.destroyed = true;
			o.components.ForEach(c => c.destroyed = true);
			objects.Remove(o);
			o.transform.parent?.children.Remove(o.transform);
			foreach (Transform child in o.transform.children.ToArray()) {
				Remove(child.gameObject);
			}
		}

		static void Call(MonoBehaviour script, string methodName) {
			try {
				Method(script, methodName)?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
			catch (Exception e) {
				LogError(e);
			}
		}

		// A coroutine that throws stops, as in Unity.
		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			try {
				if (routine.MoveNext()) {
					coroutines.Add((owner, routine));
				}
			}
			catch (Exception e) {
				LogError(e);
			}
		}

		static void LogError(Exception e) {
			Debug.LogError(e.GetType().Name + ": " + e.Message);
		}

		internal static MethodInfo Method(object target, string methodName) {
			return target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}
	}
}
