// Stand-in for the Unity engine's built-in components and assets that this game calls: Camera,
// SpriteRenderer, Sprite, Animator, AudioSource, AudioClip and the 2D box collider. Nothing is
// drawn or heard: a clip that plays prints its name.
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main {
			get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
		}
	}

	public struct Bounds {
		public Vector3 size;
	}

	public class Sprite : Object {
		public Bounds bounds;
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		/// <summary>Plays the clip; a disabled source plays nothing.</summary>
		public void Play() {
			if (enabled && clip) {
				Debug.Log("(sound: " + clip.name + ")");
			}
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			Debug.Log("(sound: " + clip.name + ")");
		}
	}

	public class Animator : Behaviour {
		public float speed = 1;
		/// <summary>The state last played.</summary>
		[SerializeField] internal string state;
		/// <summary>
		/// Stands in for an animation event: the message sent to the object's scripts once the
		/// clip has played this long.
		/// </summary>
		[SerializeField] internal float clipLength;
		[SerializeField] internal string endMessage;
		private float played;

		public void Play(string stateName) {
			state = stateName;
			played = 0;
		}

		private void Update() {
			if (endMessage != null && played < clipLength && (played += Time.deltaTime * speed) >= clipLength) {
				foreach (Component c in gameObject.components.ToArray()) {
					SceneHost.send(c, endMessage);
				}
			}
		}
	}

	public class Collider2D : Behaviour {
	}

	public class BoxCollider2D : Collider2D {
		/// <summary>World size, centred on the object's position.</summary>
		public Vector2 size = new Vector2(1, 1);

		internal bool overlaps(BoxCollider2D other) {
			Vector3 a = transform.position, b = other.transform.position;
			return System.Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && System.Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
		}
	}
}
