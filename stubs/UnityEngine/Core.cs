// Stand-in for the Unity engine's value types and static services that this game calls: vectors,
// colours, Mathf, Time, Input, Debug, Application, Screen, Handheld and WaitForSeconds.
using System;

namespace UnityEngine.SceneManagement {
}

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Quaternion {
		public static Quaternion identity = new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		/// <summary>
		/// Truncates and does not clamp, unlike Unity, which clamps each channel to 0..1 and
		/// rounds, so 0.999 gives 254 here and 255 in Unity.
		/// </summary>
		public static implicit operator Color32(Color c) {
			return new Color32((byte)(c.r * 255), (byte)(c.g * 255), (byte)(c.b * 255), (byte)(c.a * 255));
		}
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c) {
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public static class Mathf {
		public static int Abs(int value) {
			return Math.Abs(value);
		}

		public static float Abs(float value) {
			return Math.Abs(value);
		}

		public static float Pow(float f, float p) {
			return (float)Math.Pow(f, p);
		}

		public static float Round(float f) {
			return (float)Math.Round(f);
		}
	}

	/// <summary>Only the alias in GameManager.2.cs names it.</summary>
	public static class Random {
	}

	public static class Time {
		/// <summary>Scaled seconds since the scene began.</summary>
		public static float time { get; private set; }
		/// <summary>Scaled length of the current frame.</summary>
		public static float deltaTime { get; private set; }
		public static float timeScale = 1;

		internal static void advance(float seconds) {
			deltaTime = seconds * timeScale;
			time += deltaTime;
		}

		internal static void reset() {
			time = deltaTime = 0;
			timeScale = 1;
		}
	}

	public enum KeyCode {
		F1,
		F2
	}

	public enum TouchPhase {
		Began,
		Moved,
		Ended
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	public static class Input {
		public static int touchCount {
			get { return SceneHost.touches.Count; }
		}

		public static Vector3 acceleration {
			get { return SceneHost.tilt; }
		}

		public static bool GetKey(KeyCode key) {
			return SceneHost.keys.Contains(key);
		}

		public static Touch GetTouch(int index) {
			return SceneHost.touches[index];
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine("ERROR: " + message);
		}
	}

	public enum NetworkReachability {
		NotReachable,
		ReachableViaLocalAreaNetwork
	}

	public static class Application {
		/// <summary>This stand-in always counts as the editor.</summary>
		public static bool isEditor {
			get { return true; }
		}

		/// <summary>
		/// Fixed at LAN here unless a caller assigns it; Unity's is read-only and reports the
		/// device's actual connection.
		/// </summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	public static class Screen {
		public static int width { get; private set; } = 1080;
		public static int height { get; private set; } = 1920;

		/// <summary>
		/// The fullscreen argument is ignored here; Unity applies it.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Handheld {
		/// <summary>
		/// Only logs a line here, while Unity vibrates the device.
		/// </summary>
		public static void Vibrate() {
			Debug.Log("(the device vibrates)");
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
