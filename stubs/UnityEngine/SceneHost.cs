// Stand-in for the part of the Unity player that runs scripts: it holds the one scene, sends the
// messages found by reflection (Awake, Start, Update, OnTriggerEnter2D, OnTriggerExit2D), runs
// coroutines and removes destroyed objects. The host (example, tests) builds the scene, steps
// frames and sets the input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("example")]
[assembly: InternalsVisibleTo("tests")]

namespace UnityEngine {
	internal static class SceneHost {
		private class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float until;
			public int frame;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static List<Touch> touches = new List<Touch>();
		internal static Vector3 tilt;
		private static bool running;
		private static int frame;
		private static List<Component> pendingStart = new List<Component>();
		private static List<Object> pendingDestroy = new List<Object>();
		private static List<Routine> routines = new List<Routine>();
		private static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		/// <summary>Empties the scene and resets the engine's state, as a fresh start of the player.</summary>
		internal static void clear() {
			foreach (GameObject o in objects.ToArray()) {
				markDestroyed(o);
			}
			objects.Clear();
			pendingStart.Clear();
			pendingDestroy.Clear();
			routines.Clear();
			touching.Clear();
			keys.Clear();
			touches.Clear();
			tilt = new Vector3();
			running = false;
			frame = 0;
			Time.reset();
			Social.Active = Social.local;
		}

		/// <summary>Takes the object and its children out of the scene: it gets no messages and is not found.</summary>
		internal static void prefab(GameObject prefab) {
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children) {
				SceneHost.prefab(child.gameObject);
			}
		}

		/// <summary>Starts the scene: Awake on all, then Start on all.</summary>
		internal static void begin() {
			List<Component> all = new List<Component>();
			objects.ForEach(o => all.AddRange(o.components));
			running = true;
			all.ForEach(c => send(c, "Awake"));
			pendingStart.InsertRange(0, all);
			startPending();
		}

		/// <summary>Runs one frame of the given length in seconds.</summary>
		internal static void step(float seconds) {
			frame++;
			Time.advance(seconds);
			startPending();
			foreach (Component c in activeComponents()) {
				if (!(c is Behaviour b) || b.enabled) {
					send(c, "Update");
				}
			}
			foreach (Routine r in routines.ToArray()) {
				if (r.owner && r.owner.gameObject.activeInHierarchy && r.frame < frame && Time.time >= r.until) {
					next(r);
				}
			}
			// Triggers are checked after Update and coroutines here, while Unity runs its physics
			// step, and with it the trigger messages, before Update in a frame.
			checkTriggers();
			foreach (Object o in pendingDestroy.ToArray()) {
				if (o is GameObject go) {
					go.transform.parent = null;
					markDestroyed(go);
				} else if (o is Component c) {
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			pendingDestroy.Clear();
		}

		internal static List<Component> activeComponents() {
			List<Component> found = new List<Component>();
			foreach (GameObject o in objects.ToArray()) {
				if (o.activeInHierarchy) {
					found.AddRange(o.components);
				}
			}
			return found;
		}

		internal static void awake(Component c) {
			if (running && objects.Contains(c.gameObject)) {
				send(c, "Awake");
				pendingStart.Add(c);
			}
		}

		internal static void awakeTree(GameObject root) {
			root.components.ForEach(awake);
			root.transform.children.ForEach(child => awakeTree(child.gameObject));
		}

		internal static void destroyLater(Object obj) {
			pendingDestroy.Add(obj);
		}

		internal static void startCoroutine(MonoBehaviour owner, IEnumerator steps) {
			Routine r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			next(r);
		}

		/// <summary>Calls the named message on the component when its script has it, private ones too.</summary>
		internal static void send(Component c, string message, params object[] args) {
			MethodInfo method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && method.GetParameters().Length == args.Length) {
				method.Invoke(c, args);
			}
		}

		private static void startPending() {
			List<Component> starting = pendingStart;
			pendingStart = new List<Component>();
			starting.ForEach(c => send(c, "Start"));
		}

		private static void next(Routine r) {
			if (!r.steps.MoveNext()) {
				routines.Remove(r);
				return;
			}
			r.frame = frame;
			r.until = r.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		}

		private static void checkTriggers() {
			List<BoxCollider2D> colliders = new List<BoxCollider2D>();
			foreach (Component c in activeComponents()) {
				if (c is BoxCollider2D box && box.enabled) {
					colliders.Add(box);
				}
			}
			HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					BoxCollider2D a = colliders[i], b = colliders[j];
					// Any two enabled box colliders that overlap get trigger messages in this
					// stub, unlike Unity, which sends them only when one collider is a trigger and
					// a Rigidbody2D is involved.
					if (a.overlaps(b)) {
						now.Add(touching.Contains((b, a)) ? (b, a) : (a, b));
					}
				}
			}
			foreach ((BoxCollider2D a, BoxCollider2D b) in now) {
				if (!touching.Contains((a, b))) {
					sendPair(a, b, "OnTriggerEnter2D");
				}
			}
			foreach ((BoxCollider2D a, BoxCollider2D b) in touching) {
				if (!now.Contains((a, b)) && a && b) {
					sendPair(a, b, "OnTriggerExit2D");
				}
			}
			touching = now;
		}

		private static void sendPair(BoxCollider2D a, BoxCollider2D b, string message) {
			foreach (Component c in a.gameObject.components.ToArray()) {
				send(c, message, b);
			}
			foreach (Component c in b.gameObject.components.ToArray()) {
				send(c, message, a);
			}
		}

		private static void markDestroyed(GameObject o) {
			o.destroyed = true;
			objects.Remove(o);
			o.components.ForEach(c => c.destroyed = true);
			o.transform.children.ForEach(child => markDestroyed(child.gameObject));
		}
	}
}
